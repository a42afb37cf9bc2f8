/// <summary>
/// Profile AI types as InitWaves groups them; the values are the rows of LevelData.NPC_AI_NAME.
/// </summary>
public enum NPC_AI_TYPE
{
	ONLY_RUN_ATTACK = 0,
	MOTORCYCLE = 1,
	ONLY_RUN_ATTACK_SHIELD = 4,
	ONLY_RUN_ATTACK_BAT = 7,
	BOSS_RUSH = 12,
	BOSS_RUSH_SHIELD = 13,
	BOSS_RUSH_BAT = 14,
	ONLY_RUN_ATTACK_UPDOWN = 15
}
