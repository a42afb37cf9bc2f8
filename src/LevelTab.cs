/*
 * Holds one area tab's index and locked state, shows or hides the lock sprite to match, and points
 * its button, drag-camera and arrow components at outside targets.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelTab : MonoBehaviour
{
	public UISprite tabSprite;
	public UISprite tabLocked;
	
	private int tabIndex;
	/// <summary>
	/// Starts as true, so getTabLocked reports a lock until setTabLocked runs; the lock sprite is
	/// left as it is until then.
	/// </summary>
	private bool tabStatus = true;

	public virtual void setItemSprite(string spriteName)
	{
        tabSprite.spriteName = spriteName;
	}

	public virtual UISprite getSprite()
	{
		return tabSprite;
	}

	public virtual UISprite getLocked()
	{
		return tabLocked;
	}
	
	public virtual void setTabLocked(bool _locked)
	{
		tabStatus = _locked;
		tabLocked.gameObject.SetActive(_locked);
	}
	
	public virtual bool getTabLocked()
	{
		return tabStatus;
	}

	public virtual float getTabWidth()
	{
		return tabSprite.width;
	}

	public virtual void setTabIndex(int index)
	{
		tabIndex = index;
	}
	
	public virtual int getTabIndex()
	{
		return tabIndex;
	}

	public virtual void setFocus(UISprite itemFocus)
	{
	}
	
	public virtual void setViewCamera(UIDraggableCamera viewCamera)
	{
		// Needs a UIDragCamera already on this object, just as setDragTarget needs a
		// TabArrowHandler.
		UIDragCamera tabDragCamera = GetComponent(typeof(UIDragCamera)) as UIDragCamera;
		tabDragCamera.draggableCamera = viewCamera;
	}
	
	public virtual void setButtonMessageTarget(GameObject gameObject)
	{
		UIButtonMessage BM = GetComponent(typeof(UIButtonMessage)) as UIButtonMessage;
		BM.target = gameObject;
	}
	
	public virtual void addButtonMessageTarget(GameObject targetGO, string functionName)
	{
		// Unlike setButtonMessageTarget, which edits the existing UIButtonMessage, this adds a new
		// one on every call.
		UIButtonMessage BM = gameObject.AddComponent(typeof(UIButtonMessage)) as UIButtonMessage;
		BM.target = targetGO;
		BM.functionName = functionName;
	}

	public virtual void setDragTarget(UIDraggableCamera viewCamera, UISprite arrowLeft, UISprite arrowRight)
	{
		TabArrowHandler handle = gameObject.GetComponent(typeof(TabArrowHandler)) as TabArrowHandler;
		handle.draggableCamera = viewCamera;
		handle.arrowLeft = arrowLeft;
		handle.arrowRight = arrowRight;
	}
	
	public virtual void OnClick()
	{
	}
}
