using System;
using UnityEngine;

/// <summary>
/// Moves the stage's scenery sideways by moveDistance per second (a moving stage).
/// </summary>
[Serializable]
public class MoveGameObject : MonoBehaviour
{
	public float moveDistance;

	public virtual void Update()
	{
		Vector3 pos = transform.localPosition;
		pos.x += moveDistance * Time.deltaTime;
		transform.localPosition = pos;
	}
}
