using System;

/// <summary>
/// A flying machine's animation: the idle path its path dummy plays while it hovers.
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
}
