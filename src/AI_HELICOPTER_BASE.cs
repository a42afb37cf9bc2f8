/*
 * Moves a helicopter through its statuses, calling the do_ method for ai_status each frame after
 * the base update. Motion goes through a FlightPath created in Start. setPathData loads a path of
 * a given type from the current waypoint plus randomRange, doMove advances the transform along it,
 * and checkPathArea and checkAttackable read the x position through FlightPath's helpers.
 */
using System;
using UnityEngine;

/// <summary>
/// Base of the helicopters: the status machine (movement carries on from FORWARD upward except in
/// DIE), the flight paths, the crash and the escape.
/// </summary>
[Serializable]
public class AI_HELICOPTER_BASE : AI_Base
{
	public enum PathType { MOVE_IN, MOVE_AROUND, MOVE_OUT, RUN, RUNNING_ATTACK, DIE }

	public static int STATUS_INIT = 0;
	public static int STATUS_FORWARD = 1;
	public static int STATUS_IDLE = 2;
	public static int STATUS_WAIT_ATTACK = 3;
	public static int STATUS_ATTACK = 4;
	public static int STATUS_WITHDRAW = 5;
	public static int STATUS_RUNAWAY = 6;
	public static int STATUS_DIE = 7;

	[NonSerialized] public int ai_status;
	public Vector3 randomRange;
	public Transform thisTransform;
	public AnimationClip[][][] AnimationClipArray = FlightPath.clips();
	[NonSerialized] public PathType pathTypeIndex;
	public int flyPathAreaIndex;
	/// <summary>x beyond Die_X.x crashes to the right, below Die_X.y to the left, between at random.</summary>
	public Vector2 Die_X = new Vector2(3f, -3f);
	public bool isAttackableRight;
	public bool isAttackableLeft;
	[NonSerialized] public FlightPath path;

	public override void Start()
	{
		thisTransform = transform;
		path = new FlightPath();
		base.Start();
		// Without a waypoint the helicopter stays where the scene placed it.
		if (curWayPoint) resetPosition();
	}

	public override void Update()
	{
		base.Update();
		// STATUS_IDLE (2) has no branch and takes no step. In STATUS_DIE the && means only the
		// move runs each frame, and do_Destroy follows on the frame doMove returns true.
		if (ai_status == STATUS_INIT) do_INIT();
		else if (ai_status == STATUS_FORWARD) do_FORWARD();
		else if (ai_status == STATUS_WAIT_ATTACK) do_WAIT_ATTACK();
		else if (ai_status == STATUS_ATTACK) do_ATTACK();
		else if (ai_status == STATUS_WITHDRAW) do_WITHDRAW();
		else if (ai_status == STATUS_RUNAWAY) do_RUNAWAY();
		else if (ai_status == STATUS_DIE && doMove()) do_Destroy();
	}

	public virtual void resetPosition()
	{
		thisTransform.position = curWayPoint.transform.position + randomRange;
	}

	public virtual bool checkHP() { return false; }
	public virtual void resetAIMode() { }
	public virtual void resetAttackMode() { }

	public virtual void setPathData(PathType type, AnimationClip clip, float speed)
	{
		pathTypeIndex = type;
		// Without a waypoint the path starts from the current position, and randomRange is not
		// added.
		path.set(thisTransform, type.ToString(), clip, speed, curWayPoint ? curWayPoint.transform.position + randomRange : thisTransform.position);
	}

	public virtual bool doMove()
	{
		return path.move(thisTransform);
	}

	public virtual void SmoothLookAt(Vector3 position)
	{
		RotateTowards(position);
	}

	public virtual bool checkAttackable()
	{
		// Both side flags are rewritten on every call; the result is true when either side can
		// attack.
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
}
