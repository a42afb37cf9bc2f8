/*
 * Gives the enemy's four state names to the base's getState and Play; each name's index matches
 * its ANIMATION_ constant.
 */
using System;

[Serializable]
public class AIAnimation_Enemy : AIAnimation
{
	public static int ANIMATION_IDLE = 0;
	public static int ANIMATION_AWAKE_IDLE = 1;
	public static int ANIMATION_AWAKE = 2;
	public static int ANIMATION_ATTACK = 3;

	public AIAnimation_Enemy()
	{
		stateNames = new string[] { "Idle", "AwakeIdle", "Awake", "Attack" };
	}
}
