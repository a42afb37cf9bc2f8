using System;
using UnityEngine;

/// <summary>
/// The drag arrows of a level tab: an arrow shows while the view can still be dragged that way.
/// </summary>
[Serializable]
public class TabArrowHandler : MonoBehaviour
{
	public UIDraggableCamera draggableCamera;
	public UISprite arrowLeft;
	public UISprite arrowRight;
	public float minX = 0f, maxX = 0f;

	public virtual void Update()
	{
		if (!draggableCamera) return;
		float x = draggableCamera.transform.position.x;
		if (arrowLeft) arrowLeft.gameObject.SetActive(x > minX);
		if (arrowRight) arrowRight.gameObject.SetActive(x < maxX);
	}
}
