/*
 * Copies targetMove's local position every frame, and CloseMySelfTF deactivates this object.
 */
using UnityEngine;

[System.Serializable]
public class MyAnimationEvent : MonoBehaviour {
	public Transform targetMove;

	public virtual void CloseMySelfTF() {
		gameObject.SetActive( false );
	}

	public virtual void Update() {
		if (targetMove)
			transform.localPosition = targetMove.localPosition;
	}
}
