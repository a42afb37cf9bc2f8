using System;
using UnityEngine;

/// <summary>
/// A kidnapper holding a hostage up on its lift. Killing it frees the hostage; if it is left alone
/// for temp_data[0] seconds of attack it withdraws with the hostage and runs away.
/// </summary>
[Serializable]
public class AI_KIDNAPPER_LIFT : AI_ENEMY_BASE
{
	public static int ITEM_ID_WITHDRAW_TIME = 0;
	AI_HOSTAGE_KIDNAPPED hostage;
	float attackTime;

	public virtual void setHostage(AI_HOSTAGE_KIDNAPPED _hostage)
	{
		hostage = _hostage;
	}

	public virtual void setHostageDead()
	{
		hostage = null;
	}

	public override void do_INIT()
	{
		ai_status = STATUS_IDLE;
	}

	public override void start_Attack()
	{
		ai_status = STATUS_ATTACK;
	}

	public override void do_ATTACK()
	{
		RotateTowards(target.position);
		attackTime += Time.deltaTime;
		if (attackTime < temp_data[ITEM_ID_WITHDRAW_TIME]) return;
		if (hostage) hostage.setWithdraw();
		do_RUNAWAY();
	}

	public override void do_DEAD()
	{
		if (hostage) hostage.setKidnapperDead();
		base.do_DEAD();
	}
}
