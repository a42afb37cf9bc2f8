using System;
using UnityEngine;

/// <summary>
/// The player's view in the stage: its dead ragdoll and the camera's entrance to its position.
/// </summary>
[Serializable]
public class PlayerScript : MonoBehaviour
{
	public GameObject deadRagdoll;
	public bool isMovingIn;

	public virtual void createPlayerDeadRagdoll()
	{
		if (!deadRagdoll)
		{
			deadRagdoll = new GameObject("PlayerDeadRagdoll");
			deadRagdoll.SetActive(false);
		}
	}

	public virtual void inShow(bool isMoving, Vector3 position)
	{
		isMovingIn = isMoving;
		transform.position = position;
	}
}
