using System;

/// <summary>
/// The VIP of an escort stage: once started it walks its route (route vipRouteID of the VIP
/// points); reaching the end clears the stage, and the stage fails when its HP is gone.
/// </summary>
[Serializable]
public class AI_VIP : AI_Base
{
	public int vipRouteID = 90;
	public float walkSpeed = 1f;
	bool isWalking;

	public virtual void doStart()
	{
		enemyWayPointID = vipRouteID;
		curWayPoint = Find(vipRouteID, 0);
		if (curWayPoint)
		{
			transform.position = curWayPoint.transform.position;
			setWaypoint(false, false);
		}
		else target_waypointPosition = transform.position;
		isWalking = true;
		gameControl.doGameStart();
	}

	public virtual float getHP()
	{
		return hpScript ? hpScript.getHP() : 0f;
	}

	public override void Update()
	{
		base.Update();
		if (!isWalking || gameControl.gameStatus != GameControlBase.GAME_STATUS_RUN) return;
		if (doMove(walkSpeed))
		{
			isWalking = false;
			gameControl.gameResult = GAME_RESULT.LEVEL_CLEAR;
			gameControl.doGameOver();
		}
	}
}
