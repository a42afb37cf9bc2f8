using System;
using System.Linq;

/// <summary>
/// The game's tables in their plainest working form, one locale (index 0). Every level of
/// LevelResourceLoader.level_name has a row: the levels of one game mode share that mode's
/// template row; level 0-0, the training range, has its training row. A level row is 14 header
/// cells, then NPC_DATA_COL_COUNT cells per NPC (columns 14..27 of getNpcLevelColumnData), then,
/// in hunting, one record per wave.
/// </summary>
public partial class LevelData
{
	[NonSerialized] public static int NPC_DATA_START = 14;
	[NonSerialized] public static string[][] NPC_AI_NAME;

	[NonSerialized] public static string Drop_Item_Path = "Prefab/items/";
	[NonSerialized] public static string[] Drop_Item_Prefab = { "item_medic", "item_ammo", "item_grenade", "item_scope", "item_slowmotion", "item_helmet", "item_walkietalkie", "item_beverages", "item_cash" };
	[NonSerialized] public static string[] Drop_Item_Grenade_Prefab = { "item_grenade", "item_grenade_flash" };
	[NonSerialized] public static string[] Drop_Item_SafeHouse_Prefab = { "item_booty_1", "item_booty_2", "item_booty_3", "item_booty_4", "item_booty_5", "item_booty_6", "item_booty_7" };
	/// <summary>By main level: {type0, type1, threshold0, threshold1}, -1 = none.</summary>
	[NonSerialized] public static int[][] SafeHouseLevelDrop =
	{
		new[] { 2, 5, 20, 40 }, new[] { 0, 1, 20, 40 }, new[] { 1, 2, 20, 40 }, new[] { 2, 3, 20, 40 }, new[] { 3, 4, 20, 40 },
		new[] { 4, 5, 20, 40 }, new[] { 5, 6, 20, 40 }, new[] { 6, 0, 20, 40 }, new[] { 0, 6, 20, 40 }
	};
	[NonSerialized] public static string BigBomb_Prefab = "Prefab/items/big_bomb";
	[NonSerialized] public static string Training_Target_Path = "Prefab/Training/";
	/// <summary>By training target kind: body targets 1-3, barrel, bottle.</summary>
	[NonSerialized] public static string[] Training_Target_Prefab = { "target_body_1", "target_body_2", "target_body_3", "target_barrel", "target_bottle" };
	/// <summary>By game mode: weights of the drop items 0..7, then of the cash kinds (8 = their total).</summary>
	[NonSerialized] public static int[][] DropItemWeight = Enumerable.Repeat(new[] { 20, 20, 10, 10, 10, 10, 10, 10, 10 }, 8).ToArray();
	[NonSerialized] public static int DropItemCashKindNum = 1;
	[NonSerialized] public static int DropItemSafeHouseKindNum = 7;
	[NonSerialized] public static string[][] Item_Text = { new[] { " HP", "Ammo refilled", " Grenades", "Big heads", "Slow motion", "Invincible", "Air strike", "Power up", "Head shot" } };
	[NonSerialized] public static int ITEM_SUBITEM_SUPPLY = 5;
	[NonSerialized] public static int BIG_HEAD_TIME = 10;
	[NonSerialized] public static int SLOW_MOTION_TIME = 5;
	[NonSerialized] public static int I_AM_GOD_TIME = 8;
	[NonSerialized] public static int ENERGY_TIME = 10;
	[NonSerialized] public static float SLOW_MOTION_NUMBER = 0.5f;
	[NonSerialized] public static float POWER_UP_NUMBER = 1.5f;
	[NonSerialized] public static int EQUIPMENT_WHISKEY = 2;
	[NonSerialized] public static int EQUIPMENT_DESERT_EAGLE = 1;
	[NonSerialized] public static int MODELcharacter_11_01_01 = (int)MODEL.character_11_01_01;
	[NonSerialized] public static string[][][] Help_Item_String =
	{
		new[]
		{
			new[] { "Sniper Scope", "Enemies' heads grow big for a while." }, new[] { "Energy Drink", "Your shots hit harder for a while." },
			new[] { "Medical Box", "Restores 20% of your HP." }, new[] { "Sand Clock", "Slows time down for a while." },
			new[] { "Helmet", "Makes you invincible for a while." }, new[] { "Military Comms", "Calls in an air strike." }
		}
	};
	[NonSerialized] public static string[][] SafeHouseHelpString = { new[] { "Safe House", "Collect booty on the stages.", "Clear stages to fill the campaign items.", "Claim the reward of a completed item." } };
	[NonSerialized] public static string[][] SafeHouseCommonString = { new[] { "Progress", "Score", "Reward" } };
	[NonSerialized] public static string bootyItemSpritePrefix = "slotmachine_icon_";
	[NonSerialized] public static string LeaderBoard_ID_SafeHouse = "leaderboard_safehouse";

	static LevelData()
	{
		NPC_DATA_COL_COUNT = 14;
		MODELLIST = Enum.GetNames(typeof(MODEL)).Select(name => new object[] { name, 0, 0 }).ToArray();
		EQUIPLIST = new[] { "weapon_ak47", "weapon_desert_eagle", "weapon_whiskey" };
		NPC_AI_NAME = new string[17][];
		NPC_AI_NAME[4] = new[] { "AI_KIDNAPPER_LIFT", "AIAnimation_Enemy" };
		NPC_AI_NAME[6] = new[] { "AI_SHIELD_AWAKE", "AIAnimation_Shield" };
		NPC_AI_NAME[7] = new[] { "AI_HOSTAGE", "AIAnimation_Hostage" };
		NPC_AI_NAME[8] = new[] { "AI_HOSTAGE_KIDNAPPED", "AIAnimation_Hostage" };
		NPC_AI_NAME[11] = new[] { "AI_HELICOPTER_MOVING", "AIAnimation_Helicopter", "AI_HELICOPTER_RUN_ATTACK", "AIAnimation_Helicopter" };
		NPC_AI_NAME[12] = NPC_AI_NAME[13] = NPC_AI_NAME[14] = NPC_AI_NAME[15] = new[] { "AI_HELICOPTER_BOSS", "AIAnimation_Helicopter" };
		NPC_AI_NAME[16] = new[] { "AI_QUADCOPTER_MOVING", "AIAnimation_Helicopter", "AI_QUADCOPTER_RUN_ATTACK", "AIAnimation_Helicopter", "AI_QUADCOPTER_MULTIPLE", "AIAnimation_Helicopter" };

		// {kind, AI type, AI data id, flashable, flashed time min, flashed time reduction, boss, run-attack %}
		NPC_PROFILE = new[]
		{
			new[] { 0, 6, 0, 1, 2, 1, 0, 0 },     // 0 shield enemy
			new[] { 3, 11, 100, 0, 0, 0, 0, 50 }, // 1 helicopter
			new[] { 2, 16, 200, 1, 1, 1, 0, 0 },  // 2 quadcopter
			new[] { 1, 7, 300, 0, 0, 0, 0, 0 },   // 3 hostage
			new[] { 0, 4, 400, 1, 2, 1, 0, 0 },   // 4 kidnapper
			new[] { 1, 8, 500, 0, 0, 0, 0, 0 },   // 5 kidnapped hostage
			new[] { 0, 14, 600, 0, 0, 0, 1, 0 }   // 6 boss helicopter
		};

		// [group][entry][variant] = temp_data numbers (a quadcopter's clones read variant 0 with the
		// duplicate slots 7..9), then the attack rows {animation or side,
		// fire time, stage hit points, chance of hitting the player, row end}, then the wait rows.
		object[] shots = { new object[] { 3, 0.5f, 1, 0.3f, 1f } };
		object[] volley = { new object[] { 0, 0.5f, 1, 0.3f, 1f }, new object[] { 1, 0.5f, 1, 0.3f, 1f } };
		NPC_AI_DATA = new object[][][][]
		{
			new[] { new[] { new object[] { 1f, 1f, 2f, 2, 2, shots, new object[] { new object[] { -1, 0, 0, 0, 0 } } } } },
			new[] { new[] { new object[] { 1f, 1f, 2f, 2, 2, 1f, volley }, new object[] { 1f, 0.5f, 2f, 1, 1, 1f, volley } } },
			new[] { new[] { new object[] { 1f, 1f, 2f, 2, 2, 1f, 30, 1, 2, 0.4f, shots }, new object[] { 1f, 0.5f, 2f, 1, 1, 1f, 30, 1, 2, 0.4f, shots }, new object[] { 1f, 1f, 2f, 2, 3, 1f, 30, 1, 2, 0.4f, shots } } },
			new[] { new[] { new object[] { 1.5f } } },
			new[] { new[] { new object[] { 10f, shots } } },
			new[] { new[] { new object[] { 1f } } },
			new[] { new[] { new object[] { 1f, 1f, 2f, 3, 2, 1f, volley }, new object[] { 0.5f, 0.5f, 2f, 1, 2, 1f, volley } } }
		};

		int[] shield = npc(MODEL.enemy_shield_01, 0, 0, 0, 5, 100, 4, 2, 1, 100, 10);
		int[] helicopter = npc(MODEL.helicopter_01, 1, 1, 1, 10, 300, 1, 1, 2, 300, 30);
		int[] quadcopter = npc(MODEL.quadcopter_01, 2, 1, 0, 5, 50, 2, 1, 1, 150, 15);
		int[][] templates = new int[8][];
		templates[(int)GameMode.Campaign] = row(GameMode.Campaign, 0, 0, 0, 3, 3, 6, 0, shield, helicopter, quadcopter);
		templates[(int)GameMode.Snipe] = row(GameMode.Snipe, 0, 0, 0, 3, 3, 6, 0, shield, helicopter, quadcopter);
		// Assault ends when its time runs out, before its waves do.
		templates[(int)GameMode.Assault] = row(GameMode.Assault, 30, 0, 0, 10, 3, 6, 0, npc(MODEL.enemy_shield_01, 0, 0, 0, 5, 100, 20, 2, 1, 100, 10), quadcopter);
		templates[(int)GameMode.VIP] = row(GameMode.VIP, 0, 0, 0, 3, 3, 6, 0, shield, quadcopter);
		templates[(int)GameMode.Hostage] = row(GameMode.Hostage, 0, 2, 2, 3, 3, 6, 1,
			npc(MODEL.kidnapper_01, 4, 3, 1, 5, 100, 1, 1, 2, 200, 20, 0, 2),
			npc(MODEL.hostage_01, 3, 2, 0, 0, 50, 2, 1, 1, -500, -50),
			npc(MODEL.hostage_kidnapped_01, 5, 3, 0, 0, 50, 1, 1, 1, -500, -50), shield, quadcopter);
		templates[(int)GameMode.Boss] = row(GameMode.Boss, 120, 0, 0, 2, 3, 10, 0, npc(MODEL.boss_helicopter_01, 6, 1, 0, 10, 2000, 1, 1, 5, 3000, 300), shield);
		// Hunting: two waves of quadcopters as prey; the last wave's pressure is infinite.
		templates[(int)GameMode.Hunting] = row(GameMode.Hunting, 0, 3, 3, 2, 1, 6, 0, npc(MODEL.quadcopter_01, 2, 1, 0, 5, 50, 6, 3, 1, 100, 10))
			.Concat(new[] { (int)WAVE_PRESSURE_TYPE.NORMAL, 10, 0, 20, 3, 1, 0, (int)WAVE_PRESSURE_TYPE.INFINITY, 10, 0, 20, 3, 1, 0 }).ToArray();

		Level_Data = LevelResourceLoader.level_name.Select(main => main.Select(level => templates[(int)modeOf(level[1])]).ToArray()).ToArray();
		// Level 0-0 is the training range: a header block, then one block per target kind (body
		// targets 1-3, barrels, bottles), each {range of RangeObjects, targets up at once, 0 waves,
		// score per hit, 0 NPCs}.
		TARGET_NPC_DATA_START = 5;
		Level_Data[0][0] = new[] { 0, 0, 0, 0, 0, 0, 2, 0, 100, 0, 0, 2, 0, 100, 0, 1, 2, 0, 150, 0, 2, 2, 0, 50, 0, 2, 4, 0, 50, 0 };

		ITEM_PREFAB_NAME = 0; ITEM_ITEM_NAME = 1; ITEM_COST = 2; ITEM_USE_COIN = 3; ITEM_LARGE_TEXTURE = 4;
		CHARACTER_SKILL_TYPE = 6; CHARACTER_SKILL_LEVEL = 7;
		ItemFullData = new[]
		{
			new[] { new[] { "weapon_ak47", "AK-47", "0", "0", "icon_ak47", "0", "-1", "-1" }, new[] { "weapon_m4", "M4", "3000", "1", "icon_m4", "0", "-1", "-1" } },
			new[] { new[] { "weapon_desert_eagle", "Desert Eagle", "0", "0", "icon_desert_eagle", "0", "-1", "-1" } },
			new[] { new[] { "grenade", "Grenade", "100", "1", "icon_grenade", "3", "-1", "-1" }, new[] { "grenade_flash", "Flash Grenade", "50", "0", "icon_grenade_flash", "2", "-1", "-1" } },
			new[] { new[] { "character_11", "Gavin", "0", "0", "character_110101", "0", "0", "0" }, new[] { "character_12", "Mercenary", "5000", "1", "character_120101", "0", "0", "1" } }
		};
		SKILL_VALUE1 = 0; SKILL_VALUE2 = 1; SKILL_CD_TIME = 2; SKILL_TEXTURE = 3;
		CharacterSkillData = new[] { new[] { new[] { "10", "5", "30", "skill_heal_1" }, new[] { "20", "10", "25", "skill_heal_2" } } };
		Weapons_Data_List = new[]
		{
			new[] { weapon(1f, 1, 30, 30, AnimatorData.Rifle), weapon(1f, 1, 40, 30, AnimatorData.Rifle) },
			new[] { weapon(0f, 2, 60, 7, AnimatorData.Pistol), weapon(0f, 2, 50, 6, AnimatorData.ColtAnaconda), weapon(0f, 2, 80, 5, AnimatorData.Shotgun) }
		};
		Archievement_Value = new[] { 10, 50, 100, 5, 20, 50 };
		Archievement_Award = new[] { 100, 300, 1000, 100, 300, 1000 };
		achievementUIString = new[] { new[] { "Award", "Completed" } };
		achievementString = new[] { new[] { new[] { "Killer ", "Kill ##1 enemies." }, new[] { "Sharpshooter ", "Make ##1 head shots." } } };
		RatingReward = 500;
		RatingString = new[] { new[] { "Rate us", "Rate the game and get ##1 cash!" } };
		DailyGiftString = new[] { new[] { "Day ##1" } };
		FreeGiftString = new[] { new[] { "##1Free gift!", "You got the ##1!", "##1 joins your team!", "You got ##1 cash!", "You got ##1 cash!" } };
		NotificationString = new[] { new[] { "Your daily gift is waiting.", "Come back and fight!" } };
		// Type 0: one campaign item per main level 1..8 (its target is the level's sub-level count);
		// type 1: the seven booty items. {sprite, target, score, reward currency ("1" coin), reward}.
		SafeHouseItemData = new[]
		{
			Enumerable.Range(1, 8).Select(m => new[] { "campaign_item_" + m, "" + LevelResourceLoader.level_name[m].Length, "" + 100 * m, "1", "" + 500 * m }).ToArray(),
			Enumerable.Range(1, 7).Select(b => new[] { "booty_item_" + b, "" + 5 * b, "" + 50 * b, b % 2 == 0 ? "0" : "1", "" + 20 * b }).ToArray()
		};
		SafeHouseString = new[]
		{
			new[]
			{
				Enumerable.Range(1, 8).Select(m => new[] { "Campaign " + m, "Clear all ##1 stages of area " + m + "." }).ToArray(),
				Enumerable.Range(1, 7).Select(b => new[] { "Booty " + b, "Collect ##1 of booty " + b + "." }).ToArray()
			}
		};
	}

	/// <summary>The game mode of a level by its name's suffix.</summary>
	static GameMode modeOf(string suffix)
	{
		if (suffix.StartsWith("_Boss")) return GameMode.Boss;
		switch (suffix)
		{
		case "_Hunting": return GameMode.Hunting;
		case "_Assault": return GameMode.Assault;
		case "_Rescue": return GameMode.Hostage;
		case "_Snipe": return GameMode.Snipe;
		case "_Escort": return GameMode.VIP;
		default: return GameMode.Campaign;
		}
	}

	/// <summary>An NPC block: columns 14..27 of its level row (no animator, -1 equipment unless given).</summary>
	static int[] npc(MODEL model, int profile, int pointKind, int startWave, int attack, int hp, int count, int countLimit, int weight, int score, int money, int equipment1 = -1, int equipment2 = -1)
	{
		return new[] { (int)model, -1, equipment1, equipment2, profile, pointKind, startWave, attack, hp, count, countLimit, weight, score, money };
	}

	/// <summary>A level row: the header cells, then the NPC blocks.</summary>
	static int[] row(GameMode mode, int timeLimit, int target, int limit, int waves, int modelLimit, int waveLimit, int hostageWeight, params int[][] npcs)
	{
		int[] header = { (int)mode, timeLimit, target, limit, waves, modelLimit, waveLimit, 10, 20, 30, 0, hostageWeight, 0, npcs.Length };
		return header.Concat(npcs.SelectMany(n => n)).ToArray();
	}

	/// <summary>A weapon row of 37 cells: shot mode, fire load, damage by level, magazine, recoil, reload, load, animator.</summary>
	static object[] weapon(float shotMode, int fireLoad, int damage, int magazine, int animator)
	{
		object[] w = Enumerable.Repeat((object)0, 37).ToArray();
		w[0] = shotMode; w[1] = fireLoad;
		for (int lv = 0; lv < 4; lv++) w[6 + lv] = damage + lv * 10;
		w[14] = magazine; w[15] = magazine + 5; w[19] = 2; w[20] = 1;
		w[26] = 2f; w[27] = 1.5f; w[28] = 1f; w[29] = 0.8f;
		w[35] = animator;
		return w;
	}
}
