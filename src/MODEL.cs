/// <summary>
/// NPC model ids: the rows of LevelData.MODELLIST, named after their prefabs under Prefab/npc/.
/// </summary>
public enum MODEL
{
	enemy_01, enemy_02, enemy_03, enemy_04, enemy_05, enemy_06, enemy_07, enemy_08, enemy_09, enemy_10,
	enemy_shield_01,
	helicopter_01,
	quadcopter_01,
	hostage_01,
	kidnapper_01,
	hostage_kidnapped_01,
	boss_helicopter_01,
	civilian_01,
	drunk_01,
	character_11_01_01
}
