/*
 * Supplies the hostage's nine state names to the base class. Each ANIMATION_ constant is the index
 * of its name, so getState(ANIMATION_WAVE_KIDNAPPED) gives "WaveKidnapped".
 */
using System;

[Serializable]
public class AIAnimation_Hostage : AIAnimation
{
	public static int ANIMATION_IDLE = 0;
	public static int ANIMATION_WALK = 1;
	public static int ANIMATION_WAVE = 2;
	public static int ANIMATION_LIFT_MOVE_KIDNAPPED = 3;
	public static int ANIMATION_IDLE_KIDNAPPED = 4;
	public static int ANIMATION_DEAD_KIDNAPPED = 5;
	public static int ANIMATION_FLASHED_KIDNAPPED = 6;
	public static int ANIMATION_FLASH_RESUME_KIDNAPPED = 7;
	public static int ANIMATION_WAVE_KIDNAPPED = 8;

	public AIAnimation_Hostage()
	{
		// The order must match the constants: moving one name shifts every id after it.
		stateNames = new string[] { "Idle", "Walk", "Wave", "LiftMoveKidnapped", "IdleKidnapped", "DeadKidnapped", "FlashedKidnapped", "FlashResumeKidnapped", "WaveKidnapped" };
	}
}
