/*
 * Loads the scene objects for the selected level when its component wakes. In Awake, non-negative
 * inspector test indexes can override the global level selection. Awake then fetches that level's
 * data row, reads its game mode, and instantiates that mode's prefabs after filling placeholders
 * from level_name. Finally it instantiates the shared prefabs through
 * ConstInstance.GetResourceName. The static helpers read the same level_name table to build the
 * stage name, the localized map name and a float parameter, defaulting to the current
 * ConstInstance selection.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LevelResourceLoader : MonoBehaviour
{
	/// <summary>
	/// Inspector override for the main level index. A value of -1 leaves ConstInstance's selection
	/// unchanged, and test_subLevelIndex works the same way for the sub level.
	/// </summary>
	public int test_mainLevelIndex;

	public int test_subLevelIndex;

	/// <summary>
	/// The level row that Awake copies out. Subclasses can read it.
	/// </summary>
	protected int[] current_level_data;

	/// <summary>
	/// Value of column LEVEL_DATA_COL.GAME_MODE in the level row, used as the row index into
	/// prefab_resource.
	/// </summary>
	private int gameMode;

	/// <summary>
	/// Resource paths per game mode, filled in the constructor. "##0" becomes the level's base
	/// scene name and "##1" becomes its suffix.
	/// </summary>
	private string[][] prefab_resource;

	private string[] prefab_common;

	[NonSerialized]
	public static string prefab_path = "Prefab/";

	[NonSerialized]
	public static string level_name_prefix = "Stage_";

	/// <summary>
	/// Indexed [main level][sub level], with 2, 6, 6, 8, 8, 10, 10, 10 and 10 sub levels. Each
	/// entry holds three values: a base name, a suffix, and a float written as text that
	/// getStageParameterBoomPosZ parses. The text of the base name before its first underscore must
	/// match a Level_Map_Prefix entry.
	/// </summary>
	[NonSerialized]
	public static string[][][] level_name = new string[][][]
	{
		new string[2][]
		{
			new string[3] { "Range_Static_001", string.Empty, "0" },
			new string[3] { "Jungle_Static_011", "_Hunting", "-10" }
		},
		new string[6][]
		{
			new string[3] { "Dust_Static_001", "_Campaign", "0" },
			new string[3] { "Dust_Static_002", "_Campaign", "0" },
			new string[3] { "Port_Static_002", "_Campaign", "0" },
			new string[3] { "Dust_Static_001", "_Campaign", "0" },
			new string[3] { "Port_Static_001", "_Campaign", "-5" },
			new string[3] { "Dust_Move_001", "_Assault", "0" }
		},
		new string[6][]
		{
			new string[3] { "Port_Static_002", "_Campaign", "0" },
			new string[3] { "Port_Static_001", "_Campaign", "-5" },
			new string[3] { "Dust_Static_002", "_Rescue", "0" },
			new string[3] { "Italy_Static_001", "_Campaign", "2.5" },
			new string[3] { "Dust_Static_003", "_Snipe", "-15" },
			new string[3] { "Port_Move_001", "_Assault", "5" }
		},
		new string[8][]
		{
			new string[3] { "Italy_Static_002", "_Campaign", "5" },
			new string[3] { "Italy_Static_001", "_Campaign", "2.5" },
			new string[3] { "Port_Static_003", "_Snipe", "-15" },
			new string[3] { "Italy_Static_002", "_Rescue", "5" },
			new string[3] { "Warehouse_Static_001", "_Campaign", "4" },
			new string[3] { "Port_Static_002", "_Campaign", "0" },
			new string[3] { "Italy_Static_001", "_Rescue", "2.5" },
			new string[3] { "Dust_Move_001", "_Escort", "0" }
		},
		new string[8][]
		{
			new string[3] { "Warehouse_Static_002", "_Campaign", "5" },
			new string[3] { "Warehouse_Static_001", "_Campaign", "4" },
			new string[3] { "Dust_Static_003", "_Snipe", "-15" },
			new string[3] { "Italy_Static_002", "_Campaign", "5" },
			new string[3] { "Warehouse_Static_002", "_Rescue", "5" },
			new string[3] { "West_Static_001", "_Campaign", "-5" },
			new string[3] { "Port_Static_001", "_Campaign", "-5" },
			new string[3] { "Dust_Static_001", "_Boss_Helicopter", "0" }
		},
		new string[10][]
		{
			new string[3] { "West_Static_002", "_Campaign", "-5" },
			new string[3] { "West_Static_001", "_Campaign", "-5" },
			new string[3] { "Warehouse_Static_001", "_Rescue", "4" },
			new string[3] { "Jungle_Static_001", "_Campaign", "0" },
			new string[3] { "Port_Move_001", "_Assault", "5" },
			new string[3] { "West_Static_002", "_Campaign", "-5" },
			new string[3] { "Warehouse_Static_002", "_Campaign", "5" },
			new string[3] { "West_Static_003", "_Snipe", "-18" },
			new string[3] { "Jungle_Static_002", "_Campaign", "-10" },
			new string[3] { "West_Static_002", "_Boss_GhostRider", "-5" }
		},
		new string[10][]
		{
			new string[3] { "Jungle_Static_001", "_Campaign", "0" },
			new string[3] { "Jungle_Static_002", "_Rescue", "-10" },
			new string[3] { "Warehouse_Static_001", "_Campaign", "4" },
			new string[3] { "Street_Static_001", "_Campaign", "-8" },
			new string[3] { "Jungle_Move_001", "_Assault", "-6" },
			new string[3] { "West_Static_001", "_Campaign", "-5" },
			new string[3] { "Street_Static_002", "_Campaign", "-10" },
			new string[3] { "Jungle_Static_003", "_Snipe", "-15" },
			new string[3] { "West_Static_002", "_Campaign", "-5" },
			new string[3] { "Port_Static_001", "_Boss_Helicopter", "5" }
		},
		new string[10][]
		{
			new string[3] { "Street_Static_001", "_Campaign", "-8" },
			new string[3] { "Street_Static_002", "_Campaign", "-10" },
			new string[3] { "Jungle_Static_001", "_Rescue", "0" },
			new string[3] { "West_Static_003", "_Snipe", "-15" },
			new string[3] { "Jungle_Move_001", "_Escort", "-6" },
			new string[3] { "Street_Static_001", "_Campaign", "-8" },
			new string[3] { "West_Static_001", "_Campaign", "-5" },
			new string[3] { "Street_Static_002", "_Campaign", "-10" },
			new string[3] { "Jungle_Static_003", "_Snipe", "-15" },
			new string[3] { "Street_Static_001", "_Boss_Terminator", "0" }
		},
		new string[10][]
		{
			new string[3] { "Snow_Static_001", "_Campaign", "0" },
			new string[3] { "Snow_Static_002", "_Campaign", "0" },
			new string[3] { "Jungle_Static_002", "_Rescue", "-10" },
			new string[3] { "Street_Static_003", "_Snipe", "-15" },
			new string[3] { "Jungle_Move_001", "_Assault", "-6" },
			new string[3] { "Snow_Static_001", "_Rescue", "0" },
			new string[3] { "Street_Static_002", "_Campaign", "-10" },
			new string[3] { "Snow_Static_002", "_Campaign", "0" },
			new string[3] { "Snow_Static_003", "_Snipe", "-15" },
			new string[3] { "Port_Static_003", "_Boss_IronMan", "-15" }
		}
	};

	/// <summary>
	/// The order of these prefixes defines the map index into each Level_Map_Name row.
	/// </summary>
	[NonSerialized]
	public static string[] Level_Map_Prefix = new string[8] { "Dust", "Jungle", "Italy", "West", "Port", "Snow", "Warehouse", "Street" };

	/// <summary>
	/// One row per ConstInstance.buildLocal value, each in Level_Map_Prefix order. Rows 0 and 4 are
	/// identical.
	/// </summary>
	[NonSerialized]
	public static string[][] Level_Map_Name = new string[5][]
	{
		new string[8] { "Dust", "Jungle", "Italy", "West", "Port", "Snow", "Warehouse", "Street" },
		new string[8] { "砂漠", "ジャングル", "イタリア", "ウエスト", "ポート", "雪原", "倉庫", "通り" },
		new string[8] { "沙漠", "丛林", "意大利", "西部", "港口", "雪地", "仓库", "黑街" },
		new string[8] { "沙漠", "叢林", "義大利", "西部", "港口", "雪地", "倉庫", "黑街" },
		new string[8] { "Dust", "Jungle", "Italy", "West", "Port", "Snow", "Warehouse", "Street" }
	};

	/// <summary>
	/// Both test indexes start at -1, so Awake applies no override unless the inspector sets one.
	/// Game mode 3 adds two more prefabs: a VIP points prefab, which uses only "##0", and a fixed
	/// hostage prefab.
	/// </summary>
	public LevelResourceLoader()
	{
		test_mainLevelIndex = -1;
		test_subLevelIndex = -1;
		prefab_resource = new string[8][]
		{
			new string[1] { "Scenes/GameLevel/EnemyPoints_##0##1" },
			new string[1] { "Scenes/GameLevel/EnemyPoints_##0##1" },
			new string[1] { "Scenes/GameLevel/EnemyPoints_##0##1" },
			new string[3] { "Scenes/GameLevel/EnemyPoints_##0##1", "Scenes/GameLevel/VIPPoints_##0", "npc/hostage_01_vip" },
			new string[1] { "Scenes/GameLevel/EnemyPoints_##0##1" },
			new string[1] { "Scenes/GameLevel/EnemyPoints_##0##1" },
			new string[1] { "Scenes/GameLevel/EnemyPoints_##0##1" },
			new string[1] { "Scenes/GameLevel/EnemyPoints_##0##1" }
		};
		prefab_common = new string[1] { "Scenes/GameLevel/CameraPrefabs" };
	}

	/// <summary>
	/// The overrides must run before the level row is read, because every lookup below uses the
	/// ConstInstance indexes. Example: main 1, sub 0 loads
	/// "Prefab/Scenes/GameLevel/EnemyPoints_Dust_Static_001_Campaign" as its first prefab.
	/// </summary>
	public virtual void Awake()
	{
		if (test_mainLevelIndex != -1)
		{
			ConstInstance.mainLevelSelectIndex = test_mainLevelIndex;
		}
		if (test_subLevelIndex != -1)
		{
			ConstInstance.subLevelSelectIndex = test_subLevelIndex;
		}
		if (test_mainLevelIndex != -1 || test_subLevelIndex != -1)
		{
			if (UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.LogWarning("[Warring] GameControl 目前在單獨測試模式!!!");
			}
		}
		current_level_data = LevelData.getLevelData(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
		// A game mode outside 0 to 7 indexes past the end of prefab_resource and throws.
		gameMode = current_level_data[LEVEL_DATA_COL.GAME_MODE];
		for (int i = 0; i < prefab_resource[gameMode].Length; i++)
		{
			string prefabName = prefab_resource[gameMode][i].Replace("##0", level_name[ConstInstance.mainLevelSelectIndex][ConstInstance.subLevelSelectIndex][0]);
			prefabName = prefabName.Replace("##1", level_name[ConstInstance.mainLevelSelectIndex][ConstInstance.subLevelSelectIndex][1]);
			if (UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.Log("prefab_resource=" + prefabName);
			}
			UnityEngine.Object.Instantiate(Resources.Load(prefab_path + prefabName));
		}
		string nameWithLanguage = null;
		for (int i = 0; i < prefab_common.Length; i++)
		{
			// Resolves the common prefab name through ConstInstance.GetResourceName before loading
			// it from under prefab_path.
			nameWithLanguage = ConstInstance.GetResourceName(prefab_common[i]);
			if (UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.Log("prefab_common=" + nameWithLanguage);
			}
			UnityEngine.Object.Instantiate(Resources.Load(prefab_path + nameWithLanguage));
		}
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public static string getLevelName()
	{
		return getLevelName(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
	}

	/// <summary>
	/// Uses only the base name, so sub levels that share a base also share a name. Example: main 0,
	/// sub 1 gives "Stage_Jungle_Static_011".
	/// </summary>
	public static string getLevelName(int mainIndex, int subIndex)
	{
		return level_name_prefix + level_name[mainIndex][subIndex][0];
	}

	public static string getLevelMapName()
	{
		return getLevelMapName(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
	}

	/// <summary>
	/// Cuts the base name at its first underscore and searches Level_Map_Prefix linearly. Example:
	/// "West_Static_002" gives "West", index 3, and the text at Level_Map_Name[buildLocal][3]. An
	/// unmatched prefix logs an error and falls back to index 0. A name without an underscore would
	/// make Substring throw.
	/// </summary>
	public static string getLevelMapName(int mainIndex, int subIndex)
	{
		string levelName = level_name[mainIndex][subIndex][0];
		string levelPrefix = levelName.Substring(0, levelName.IndexOf("_"));
		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogWarning("LevelResourceLoader levelPrefix = " + levelPrefix);
		}
		int mapIndex = 0;
		while (mapIndex < Level_Map_Prefix.Length && levelPrefix != Level_Map_Prefix[mapIndex])
		{
			mapIndex++;
		}
		if (mapIndex == Level_Map_Prefix.Length)
		{
			if (UnityEngine.Debug.isDebugBuild)
			{
				UnityEngine.Debug.LogError("LevelResourceLoader getLevelMapName() Error");
			}
			mapIndex = 0;
		}
		return Level_Map_Name[ConstInstance.buildLocal][mapIndex];
	}

	public static float getStageParameterBoomPosZ()
	{
		return getStageParameterBoomPosZ(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
	}

	/// <summary>
	/// Parses the third column of the entry, such as "-15" or "2.5", with UnityBuiltins.parseFloat.
	/// </summary>
	public static float getStageParameterBoomPosZ(int mainIndex, int subIndex)
	{
		return UnityBuiltins.parseFloat(level_name[mainIndex][subIndex][2]);
	}
}
