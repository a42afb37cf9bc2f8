/*
 * Drives a quadcopter as a state machine on the integer ai_status. Each Update first runs
 * AI_Base.Update, which may start the attack, then calls the handler for the current status. Start
 * must run before setPathData or doMove, since it creates the FlightPath and, when none is
 * assigned, a child path dummy. do_SELECT_TARGET and checkTarget share target, targetHostage and
 * attackHostage. applyDamage calls checkTarget first, so a hit meant for a hostage that is gone or
 * unavailable goes to the player instead.
 */
using System;
using UnityEngine;

/// <summary>
/// Base of the quadcopters: like the helicopters, with a target chosen before each attack (the
/// player, or a hostage when attackHostage is set and one can be targeted).
/// </summary>
[Serializable]
public class AI_QUADCOPTER_BASE : AI_Base
{
	/// <summary>
	/// setPathData passes the member's name as a string to FlightPath.set.
	/// </summary>
	public enum PathType { MOVE_IN, MOVE_AROUND, MOVE_OUT, FORWARD, DIE }

	/// <summary>
	/// STATUS_IDLE has no branch in Update, so an idle quadcopter does nothing per frame until its
	/// status is changed.
	/// </summary>
	public static int STATUS_INIT = 0;
	public static int STATUS_FORWARD = 1;
	public static int STATUS_IDLE = 2;
	public static int STATUS_SELECT_TARGET = 3;
	public static int STATUS_WAIT_ATTACK = 4;
	public static int STATUS_ATTACK = 5;
	public static int STATUS_WITHDRAW = 6;
	public static int STATUS_RUNAWAY = 7;
	public static int STATUS_DIE = 8;

	[NonSerialized] public int ai_status;
	public Transform thisTransform;
	public Transform pathDummyTransform;
	public AnimationClip[][][] AnimationClipArray = FlightPath.clips();
	[NonSerialized] public PathType pathTypeIndex;
	public int flyPathAreaIndex;
	public Vector2 Die_X = new Vector2(3f, -3f);
	public bool isAttackableRight;
	public bool isAttackableLeft;
	[NonSerialized] public bool attackHostage;
	public bool faceForward = true;
	[NonSerialized] public FlightPath path;
	protected AI_HOSTAGE_BASE targetHostage;

	public override void Start()
	{
		thisTransform = transform;
		path = new FlightPath();
		// A dummy is made only when none was assigned; it is named after the object and parented
		// to it.
		if (!pathDummyTransform)
		{
			pathDummyTransform = new GameObject(name + "_path").transform;
			pathDummyTransform.parent = thisTransform;
		}
		base.Start();
	}

	public override void Update()
	{
		base.Update();
		// Under STATUS_DIE the quadcopter moves along its current path each frame and is destroyed
		// once doMove returns true.
		if (ai_status == STATUS_INIT) do_INIT();
		else if (ai_status == STATUS_FORWARD) do_FORWARD();
		else if (ai_status == STATUS_SELECT_TARGET) do_SELECT_TARGET();
		else if (ai_status == STATUS_WAIT_ATTACK) do_WAIT_ATTACK();
		else if (ai_status == STATUS_ATTACK) do_ATTACK();
		else if (ai_status == STATUS_WITHDRAW) do_WITHDRAW();
		else if (ai_status == STATUS_RUNAWAY) do_RUNAWAY();
		else if (ai_status == STATUS_DIE && doMove()) do_Destroy();
	}

	public virtual void resetAttackMode() { }

	/// <summary>Takes a hostage that can be targeted when attackHostage is set, else the player; then waits to attack.</summary>
	public virtual void do_SELECT_TARGET()
	{
		targetHostage = attackHostage && gameControl ? gameControl.getTargetHostage() : null;
		// Unity's object-to-bool conversion makes attackHostage true only when a hostage was
		// returned, so with no gameControl or no hostage the target falls back to the player.
		attackHostage = targetHostage;
		if (attackHostage)
		{
			targetHostage.setTargetStatus(AI_HOSTAGE_BASE.TARGET_ATTACK);
			target = targetHostage.transform;
		}
		else target = playerTransform();
		resetActionData();
		ai_status = STATUS_WAIT_ATTACK;
	}

	/// <summary>Goes back to the player when the hostage it aims at is gone.</summary>
	public virtual void checkTarget()
	{
		if (attackHostage && (!targetHostage || targetHostage.getTargetStatus() == AI_HOSTAGE_BASE.TARGET_UNAVAILABLE))
		{
			attackHostage = false;
			targetHostage = null;
			target = playerTransform();
		}
	}

	/// <summary>A hit on the hostage it aims at hurts the hostage; otherwise the player.</summary>
	public override void applyDamage(float damage)
	{
		checkTarget();
		// The hostage takes the damage as HurtKind.Stage, and the player's HP is left untouched.
		if (attackHostage && targetHostage.hpScript) targetHostage.hpScript.applyDamage(damage, false, HurtKind.Stage, 100f, 0f, target.position, false);
		else base.applyDamage(damage);
	}

	public virtual void setPathData(PathType type, AnimationClip clip, float speed)
	{
		pathTypeIndex = type;
		// The path starts from the current waypoint when there is one, else from the quadcopter's
		// own position.
		path.set(thisTransform, type.ToString(), clip, speed, curWayPoint ? curWayPoint.transform.position : thisTransform.position);
	}

	public virtual bool doMove()
	{
		return path.move(thisTransform);
	}

	public virtual void SmoothLookAt(Vector3 position)
	{
		if (!faceForward) return;
		RotateTowards(position);
	}

	public virtual bool checkAttackable()
	{
		// Both flags are recomputed from the x position on each call.
		FlightPath.attackable(thisTransform.position.x, out isAttackableLeft, out isAttackableRight);
		return isAttackableLeft || isAttackableRight;
	}

	public virtual void checkPathArea()
	{
		flyPathAreaIndex = FlightPath.area(thisTransform.position.x, Die_X);
	}

	public virtual void do_Destroy()
	{
		destroyWithDeadObject();
	}

	public virtual void do_CreateMultiple(int count) { }
	public virtual void setMaster(object isMaster) { }
	public virtual void setZShift(float zShift) { }
}
