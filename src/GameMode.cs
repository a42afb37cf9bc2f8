/// <summary>
/// Game modes. The value is the level row's column 0, the row of LevelResourceLoader's resource
/// table and of LevelData.DropItemWeight.
/// </summary>
public enum GameMode
{
	Campaign = 0,
	Survival = 1,
	Hostage = 2,
	VIP = 3,
	Boss = 4,
	Snipe = 5,
	Hunting = 6,
	Assault = 7
}
