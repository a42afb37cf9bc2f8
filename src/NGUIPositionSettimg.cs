/*
 * Each time this object is enabled, it is placed at the spot matching targetTransform as seen
 * through another camera. Debug builds log the intermediate values.
 */
using UnityEngine;

/// <summary>
/// Class of NGUI region position settimg (only suitable for Current NGUI version)
/// </summary>
[System.Serializable]
public class NGUIPositionSettimg : MonoBehaviour {
	public Camera nguiCamera, gameCamera;
	public Transform targetTransform;
	
	private Transform thisTransform;
	
	virtual public void Awake()
	{
		thisTransform = transform;
	}
	
	virtual public void OnEnable()
	{
		setPosition();
	}
	
	virtual public void setPosition()
	{
		// Converts through viewport space and assigns the result as a local position, which equals
		// the world position only under an identity parent transform.
		Vector3 ngui_pos = nguiCamera.WorldToViewportPoint(targetTransform.position);
		Vector3 game_pos = gameCamera.ViewportToWorldPoint(ngui_pos);
		
		thisTransform.localPosition = game_pos;
		
		if(Debug.isDebugBuild)	Debug.Log("targetPosition = " + targetTransform.position);
		if(Debug.isDebugBuild)	Debug.Log("ngui_pos = " + ngui_pos);
		if(Debug.isDebugBuild)	Debug.Log("game_pos = " + game_pos);
		if(Debug.isDebugBuild)	Debug.Log("thisTransform.localPosition = " + thisTransform.localPosition);
		if(Debug.isDebugBuild)	Debug.Log("thisTransform.position = " + thisTransform.position);
		if(Debug.isDebugBuild)	Debug.Log("gameCamera.WorldToViewportPoint = " + gameCamera.WorldToViewportPoint(game_pos));
	}
}
