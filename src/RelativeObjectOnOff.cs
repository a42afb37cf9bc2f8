/*
 * Mirrors this object's enabled state onto retiveObjects, either directly or inverted, and can
 * tween all their colours together.
 */
using UnityEngine;

[System.Serializable]
public class RelativeObjectOnOff : MonoBehaviour {
	public bool OnOff = true;
	public GameObject[] retiveObjects;
	
	virtual public void OnEnable()
	{
		OnOffRelativeObjects(true);
	}
	
	virtual public void OnDisable()
	{
		OnOffRelativeObjects(false);
	}
	
	virtual public void OnOffRelativeObjects(bool isOn)
	{
		if(retiveObjects != null)
		{
			for(int i=0;i<retiveObjects.Length;i++)
			{
				if(retiveObjects[i])
					retiveObjects[i].SetActive(OnOff ? isOn : !isOn);
			}
		}
	}
	
	virtual public void TweenColorRelativeObjects(Color _color, float tweenTime)
	{
		if(retiveObjects != null)
		{
			for(int i=0;i<retiveObjects.Length;i++)
			{
				if(retiveObjects[i])
					TweenColor.Begin(retiveObjects[i], tweenTime, _color);
			}
		}
	}
}
