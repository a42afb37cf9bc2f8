using System;

/// <summary>
/// A civilian walking its route across the stage; it escapes at the route's end and counts as a
/// casualty when shot.
/// </summary>
[Serializable]
public class AI_CIVILIAN_BASE : AI_Base
{
	public static int ITEM_ID_FORWARD_SPEED = 0;
	bool isWalking;

	public override void Update()
	{
		base.Update();
		if (!isWalking)
		{
			isWalking = true;
			curWayPoint = FindEnd(enemyWayPointID);
			if (curWayPoint) setWaypoint(false);
			else target_waypointPosition = transform.position;
		}
		else if (doMove(temp_data[ITEM_ID_FORWARD_SPEED])) do_RUNAWAY();
	}

	public override void do_DEAD()
	{
		gameControl.updateCivilianKill();
		base.do_DEAD();
	}
}
