using System;

/// <summary>
/// The rider of a motorcycle: it stays on the motorcycle while the motorcycle lives.
/// </summary>
[Serializable]
public class AI_MOTOR_RIDER : AI_ENEMY_BASE
{
	protected AI_MOTORCYCLE motorcycle;

	public virtual void setMotorcycle(AI_MOTORCYCLE _motorcycle) { motorcycle = _motorcycle; }

	public override void Update()
	{
		base.Update();
		if (motorcycle) transform.position = motorcycle.transform.position;
	}
}
