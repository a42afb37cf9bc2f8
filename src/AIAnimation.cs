/*
 * getState turns an id into a name from stateNames, which each subclass fills in its constructor.
 * Play records that name, starts it on the object's Animator when there is one, and starts a
 * stateTime countdown that Update lowers each frame and isPlaying reads. The other methods only
 * store action ids and flags or add to the fire counters.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays an NPC's animation states by id and keeps its firing effects' counts. A state plays for
/// stateTime seconds; the states' names are the subclass's table.
/// </summary>
[Serializable]
public class AIAnimation : MonoBehaviour
{
	public float stateTime = 1f;
	public string currentState;
	public int moveAction = -1, idleAction = -1, deadAction = -1, flashedAction = -1, flashResumeAction = -1;
	public bool isDirectionFixed;
	public bool isCullingAlways;
	public int readyCount, fireCount, fireLeftCount, fireRightCount, bulletCount;

	protected string[] stateNames = new string[0];
	float playLeft;

	public virtual string getState(int id)
	{
		// Out-of-range ids give the empty string, and so does every id on the base class, whose
		// table is empty.
		return id >= 0 && id < stateNames.Length ? stateNames[id] : string.Empty;
	}

	public virtual void Play(string state)
	{
		currentState = state;
		// The countdown restarts even when the same state is played again; with stateTime 1,
		// isPlaying turns false about one second of scaled time later.
		playLeft = stateTime;
		Animator animator = GetComponent<Animator>();
		if (animator) animator.Play(state);
	}

	public virtual bool isPlaying()
	{
		return playLeft > 0;
	}

	public virtual void Update()
	{
		// The subtraction goes on past zero, so playLeft stays negative until the next Play.
		playLeft -= Time.deltaTime;
	}

	public virtual void setMoveAction(int id) { moveAction = id; }
	public virtual void setIdleAction(int id) { idleAction = id; }
	public virtual void setDeadAction(int id) { deadAction = id; }
	public virtual void setFlashedAction(int id) { flashedAction = id; }
	public virtual void setFlashResumeAction(int id) { flashResumeAction = id; }
	public virtual void setAnimatorCullingModeAlways() { isCullingAlways = true; }
	public virtual void fixDirection(bool isFixed) { isDirectionFixed = isFixed; }
	public virtual void readyFire() { readyCount++; }
	public virtual void fireLight() { fireCount++; }
	public virtual void fireLightL() { fireLeftCount++; }
	public virtual void fireLightR() { fireRightCount++; }
	public virtual void addBullet() { bulletCount++; }
}
