/*
 * Places a UIWidget over a 3D world point, then floats it by aniOffset.y over aniTime seconds,
 * optionally drifting sideways and fading, and finally destroys it. setPoition runs first to set
 * the start and end positions that Update interpolates; without that call, the start is the zero
 * vector.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(UIWidget))]
public class AnimatedNGUIObject : MonoBehaviour {
	public Camera nguiCamera;
	public Color FontColor = Color.white;
	public Transform targetTransform;
	public Vector3 posShift = Vector3.zero;
	public float aniTime = 2.0f;
	public Vector3 aniOffset = new Vector3(0,25,0);
	public bool FadeOut = true;
	
	[System.NonSerializedAttribute]
	public static bool isDynamicMove=false;
	public float dynamicOffsetX = -50;
	
	private UIWidget widget;
	
	private Transform thisTransform;
	private float passTime;
	
	private Vector3 startPosition;
	private Vector3 endPosition;
	
	public virtual void Awake () {
		widget = GetComponent(typeof(UIWidget)) as UIWidget;
		widget.color = FontColor;
		
		thisTransform = transform;
	}
	
	public virtual void setPoition(Vector3 targetPosition, Vector2 offset)
	{
		// Maps the point into the main camera's viewport, then back to world space through
		// nguiCamera, so the widget lies over it on the UI. z is then zeroed.
		Vector3 target = Camera.main.WorldToViewportPoint(targetPosition + posShift);
		
		Vector3 NGwep = nguiCamera.ViewportToWorldPoint(target);
		NGwep.z = 0;
		
		thisTransform.position = NGwep;
		
		
		startPosition = thisTransform.localPosition;
		endPosition = thisTransform.localPosition + aniOffset;
	}
	
	public virtual void Update () {
		passTime += Time.deltaTime;
		if(passTime < aniTime)
		{
			float dy = Mathf.Lerp(startPosition.y, endPosition.y, passTime / aniTime);
			thisTransform.localPosition = new Vector3(thisTransform.localPosition.x, dy, thisTransform.localPosition.z);
			
			if(isDynamicMove)
			{
				float dx = thisTransform.localPosition.x + Time.deltaTime * dynamicOffsetX;
				thisTransform.localPosition = new Vector3(dx, thisTransform.localPosition.y, thisTransform.localPosition.z);
			}
			
			if(FadeOut)
			{
				// Alpha falls linearly from 3 to 0, so it stays at 1 or above until two thirds of
				// aniTime have passed.
				float alpha = Mathf.Lerp(3.0f, 0.0f, passTime / aniTime);
				Color c = widget.color;
				c.a = alpha;
				widget.color = c;
			}
		}
		else
			GameObject.Destroy(thisTransform.gameObject);
	}
}
