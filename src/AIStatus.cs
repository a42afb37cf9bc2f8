/// <summary>
/// Exposes the AI_TYPE position of NPC_PROFILE_POS as a plain int.
/// </summary>
public static class AIStatus
{
	public static int Type = (int)NPC_PROFILE_POS.AI_TYPE;
}
