/// <summary>
/// Cells of a level row (LevelData.Level_Data). Cell 1 is the time limit in seconds, 8 the wave
/// interval in tenths of a second, 10 the shortest time a wave runs and 12 the overlap count.
/// </summary>
public static class LEVEL_DATA_COL
{
	public const int GAME_MODE = 0;
	public const int TIME_LIMIT = 1;
	public const int WAVE_COUNT = 4;
	public const int WAVE_MODLE_LIMIT = 5;
	public const int WAVE_LIMIT = 6;
	public const int WAVE_INTERVAL = 8;
	public const int WAVE_LIMIT_TIME = 10;
	public const int OVERLAP_COUNT = 12;
	public const int NPC_TYPE_COUNT = 13;
	public static int NPC_GENERATE_TIME = 7;
}
