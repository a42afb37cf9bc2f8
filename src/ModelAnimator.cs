using System;
using UnityEngine;

/// <summary>
/// Plays a named state on a model's animator.
/// </summary>
[Serializable]
public class ModelAnimator : MonoBehaviour
{
	public string currentState;

	public virtual void Play(string state)
	{
		currentState = state;
		Animator animator = GetComponent<Animator>();
		if (animator) animator.Play(state);
	}
}
