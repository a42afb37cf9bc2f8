using System;

/// <summary>
/// A motorcycle linked with its rider and gunner.
/// </summary>
[Serializable]
public class AI_MOTORCYCLE : AI_ENEMY_BASE
{
	AI_MOTOR_RIDER rider;
	AI_MOTOR_GUNNER gunner;

	public virtual void setRider(AI_MOTOR_RIDER _rider) { rider = _rider; }

	public virtual void setGunner(AI_MOTOR_GUNNER _gunner) { gunner = _gunner; }
}
