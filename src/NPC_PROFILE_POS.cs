/// <summary>
/// Cells of an NPC profile row (LevelData.NPC_PROFILE).
/// </summary>
public enum NPC_PROFILE_POS
{
	KIND = 0,
	AI_TYPE = 1,
	AI_DATA = 2,
	FLASHABLE = 3,
	FLASHED_TIME_MIN = 4,
	FLASHED_TIME_REDUCTION = 5,
	BOSS = 6,
	RUN_ATTACK = 7
}
