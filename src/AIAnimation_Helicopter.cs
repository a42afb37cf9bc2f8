using System;

/// <summary>
/// A flying machine's animation: the idle path its path dummy plays while it hovers, and a
/// helicopter's shots.
/// </summary>
[Serializable]
public class AIAnimation_Helicopter : AIAnimation
{
	public bool isIdlePath;

	public AIAnimation_Helicopter()
	{
		stateNames = new string[] { "Fly" };
	}

	public virtual void setIdlePath()
	{
		isIdlePath = true;
	}

	public override void fireLight() { base.fireLight(); hit(); }
	public override void fireLightL() { base.fireLightL(); hit(); }
	public override void fireLightR() { base.fireLightR(); hit(); }

	/// <summary>
	/// A helicopter's shot lands with its flash (a quadcopter lands its own): with the attack
	/// entry's chance (element 3) it hits the player for the weapon damage, else the stage for
	/// element 2 points.
	/// </summary>
	void hit()
	{
		AI_HELICOPTER_BASE ai = GetComponent<AI_HELICOPTER_BASE>();
		if (!ai) return;
		float[] action = ai.temp_attack_action;
		if (action[3] > 0 && UnityEngine.Random.Range(0f, 1f) < action[3]) ai.applyDamage(ai.hpScript.getWeaponDamage());
		else ai.applyStageHitPoint((int)action[2]);
	}
}
