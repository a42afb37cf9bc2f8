using System.Collections;
using UnityEngine;

public partial class GameControl : GameControlBase
{
	/// <summary>
	/// Sets up GameControl's tables for the selected level: the level row, the wave and model
	/// tables, and the NPC slots, sized by the level's NPC total.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		current_level_data = LevelData.getLevelData();
		current_level_waves_id = new Hashtable();
		current_level_waves_data = new Hashtable();
		NpcModelBase = new Hashtable();
		NpcModel = new Hashtable();
		NpcObject = new GameObject[saveUpWaveEnemyGameObject.Length];
		NpcIndex = new int[saveUpWaveEnemyGameObject.Length];
		HostageObject = new GameObject[saveUpWaveEnemyGameObject.Length];
		HostageIndex = new int[saveUpWaveEnemyGameObject.Length];
		isHostageMode = ConstInstance.gameMode == GameMode.Hostage;
		isHuntingMode = ConstInstance.gameMode == GameMode.Hunting;
		unlimitedWaveIdx = -1;
	}
}
