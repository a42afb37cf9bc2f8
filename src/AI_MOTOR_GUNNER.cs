using System;

/// <summary>
/// The gunner of a motorcycle, linked with it.
/// </summary>
[Serializable]
public class AI_MOTOR_GUNNER : AI_MOTOR_RIDER
{
}
