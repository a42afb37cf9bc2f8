using System;

/// <summary>
/// The gunner of a motorcycle: it rides with it and fires its attack rows.
/// </summary>
[Serializable]
public class AI_MOTOR_GUNNER : AI_MOTOR_RIDER
{
}
