using System;

/// <summary>
/// A motorcycle carrying its rider and gunner across the stage; when it dies, so do they.
/// </summary>
[Serializable]
public class AI_MOTORCYCLE : AI_ENEMY_BASE
{
	AI_MOTOR_RIDER rider;
	AI_MOTOR_GUNNER gunner;

	public virtual void setRider(AI_MOTOR_RIDER _rider) { rider = _rider; }

	public virtual void setGunner(AI_MOTOR_GUNNER _gunner) { gunner = _gunner; }

	public override void do_DEAD()
	{
		foreach (AI_Base partner in new AI_Base[] { rider, gunner })
			if (partner && partner.hpScript) partner.hpScript.applyDamage(partner.hpScript.getHP(), false, HurtKind.Stage, 100f, 0f, partner.transform.position, true);
		base.do_DEAD();
	}
}
