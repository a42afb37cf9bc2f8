using System;

/// <summary>
/// The rider of a motorcycle, linked with it.
/// </summary>
[Serializable]
public class AI_MOTOR_RIDER : AI_ENEMY_BASE
{
	protected AI_MOTORCYCLE motorcycle;

	public virtual void setMotorcycle(AI_MOTORCYCLE _motorcycle) { motorcycle = _motorcycle; }
}
