/// <summary>
/// Profile AI types: 0 normal, 6 shield, 11 helicopter and 16 quadcopter are the ones not named
/// here.
/// </summary>
public enum AI
{
	MOTORCYCLE = 1,
	KILLER = 2,
	KILLER_ELITE = 3,
	KIDNAPPER = 4,
	HOSTAGE = 7,
	BOSS_BACKUP = 12,
	BOSS_FREEZE = 13,
	BOSS = 14,
	BOSS_REVERSE = 15
}
