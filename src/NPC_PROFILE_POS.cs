/// <summary>
/// Cells of an NPC profile row (LevelData.NPC_PROFILE).
/// </summary>
public enum NPC_PROFILE_POS
{
	AI_TYPE = 1,
	AI_DATA = 2,
	RUN_ATTACK = 7
}
