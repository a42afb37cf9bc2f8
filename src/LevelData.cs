/*
 * Holds the game's static lookup tables as jagged arrays and exposes accessors that turn table
 * rows into typed values. Item, skill and weapon rows are read by column index, either through int
 * fields such as ITEM_COST or through fixed offsets into each weapon row. Boxed entries are
 * unboxed through Boo runtime helpers. Level rows come back as fresh int arrays, which the per-NPC
 * helpers then read as fixed-width records. Text getters pick a row by ConstInstance.buildLocal
 * and fill the "##1" placeholder, wrapping values in "[color]...[-]" tags when a color is passed.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public partial class LevelData : MonoBehaviour
{

	/// <summary>
	/// Column index into an ItemFullData row. That column holds a texture string, which
	/// getCharacterData slices at fixed positions.
	/// </summary>
	[NonSerialized]
	public static int ITEM_LARGE_TEXTURE;

	[NonSerialized]
	public static int SKILL_VALUE1;

	/// <summary>
	/// Rows of a model table. Column 0 is the prefab name under Prefab/npc/, and columns 1 and 2
	/// are boxed ints passed to ModelBodyAnimator.SetModelIndex.
	/// </summary>
	[NonSerialized]
	public static object[][] MODELLIST;

	/// <summary>
	/// Weapon prefab names, indexed by the equipment ids stored in NPC level columns 16 and 17.
	/// LoadModelPrefab treats id -1 as no weapon and passes an empty name.
	/// </summary>
	[NonSerialized]
	public static string[] EQUIPLIST;

	/// <summary>
	/// Indexed by getAIData as [AI_ID / 100][AI_ID % 100][subType], so each group holds at most 100
	/// entries that an id can reach.
	/// </summary>
	[NonSerialized]
	public static object[][][][] NPC_AI_DATA;

	[NonSerialized]
	public static int[][] NPC_PROFILE;

	/// <summary>
	/// Width of one NPC record in a level row. getNpcLevelColumnData multiplies the NPC index by
	/// it, so the per-NPC column numbers 14 to 27 must stay below it.
	/// </summary>
	[NonSerialized]
	public static int NPC_DATA_COL_COUNT;

	[NonSerialized]
	public static int TARGET_NPC_DATA_START;

	[NonSerialized]
	public static int TARGET_NPC_DATA_COL_COUNT;

	[NonSerialized]
	public static int TARGET_WAVE_DATA_COL_COUNT;

	/// <summary>
	/// Level rows indexed [main level][sub level]. getLevelData copies a row out before anyone
	/// reads or changes it.
	/// </summary>
	[NonSerialized]
	public static int[][][] Level_Data;

	/// <summary>
	/// Item rows indexed [kind][id][column], with every value stored as a string. Kind 3 is the one
	/// the character and skill getters read.
	/// </summary>
	[NonSerialized]
	public static string[][][] ItemFullData;

	[NonSerialized]
	public static int ITEM_ITEM_NAME;

	[NonSerialized]
	public static int ITEM_PREFAB_NAME;

	[NonSerialized]
	public static int ITEM_COST;

	[NonSerialized]
	public static int ITEM_USE_COIN;

	[NonSerialized]
	public static int CHARACTER_SKILL_TYPE;

	[NonSerialized]
	public static int CHARACTER_SKILL_LEVEL;

	/// <summary>
	/// Skill rows indexed [skill type][skill level][column]. They are reached through the type and
	/// level stored on a kind-3 item.
	/// </summary>
	[NonSerialized]
	public static string[][][] CharacterSkillData;

	[NonSerialized]
	public static int SKILL_VALUE2;

	[NonSerialized]
	public static int SKILL_CD_TIME;

	[NonSerialized]
	public static int SKILL_TEXTURE;

	/// <summary>
	/// Weapon rows indexed [kind][id][offset], holding boxed values. The getters below read fixed
	/// offsets: 0 shot mode, 1 fire-load flag, 6 to 9 damage, 14 and 15 magazine, 19 and 20 recoil,
	/// 26 and 27 reload, 28 and 29 load, 30, 33, 35 animator index and 36 shop layout.
	/// </summary>
	[NonSerialized]
	public static object[][][] Weapons_Data_List;

	/// <summary>
	/// Target value per achievement id. The full id, not its group, indexes this array and
	/// Archievement_Award.
	/// </summary>
	[NonSerialized]
	public static int[] Archievement_Value;

	[NonSerialized]
	public static int[] Archievement_Award;

	[NonSerialized]
	public static string[][] achievementUIString;

	[NonSerialized]
	public static string[][][] achievementString;

	[NonSerialized]
	public static int RatingReward;

	[NonSerialized]
	public static string[][] RatingString;

	[NonSerialized]
	public static string[][] DailyGiftString;

	[NonSerialized]
	public static string[][] FreeGiftString;

	[NonSerialized]
	public static string[][] NotificationString;

	[NonSerialized]
	public static string[][][] SafeHouseItemData;

	[NonSerialized]
	public static string[][][][] SafeHouseString;

	/// <summary>
	/// Adds three values: the kind index, the base offset, and the count stored four slots after
	/// the kind index multiplied by the NPC column width. Example: with TARGET_NPC_DATA_COL_COUNT
	/// 5, TARGET_NPC_DATA_START 6 and _data[4] 2, kind 0 starts at 2 * 5 + 0 + 6 = 16.
	/// </summary>
	public static int getTargetWaveDataStart(int[] _data, int _kind_idx)
	{
		return _data[_kind_idx + 4] * TARGET_NPC_DATA_COL_COUNT + _kind_idx + TARGET_NPC_DATA_START;
	}

	/// <summary>
	/// Skips the waves of the first block by adding the count in _data[2] times the wave width to
	/// the wave start. Continuing the example, _data[2] 3 with TARGET_WAVE_DATA_COL_COUNT 4 gives
	/// 16 + 12 = 28.
	/// </summary>
	public static int getTrainingBodyTarget1DataStart(int[] _data)
	{
		int waveStart = getTargetWaveDataStart(_data, 0);
		return waveStart + _data[2] * TARGET_WAVE_DATA_COL_COUNT;
	}

	/// <summary>
	/// Each later block is found by chaining. Take the previous block's start and pass it as the
	/// index for getTargetWaveDataStart, then add that block's wave count (two slots after its
	/// start) times the wave width. These calls fix the order body target 1, 2, 3, barrel, bottle,
	/// so each start depends on every block before it.
	/// </summary>
	public static int getTrainingBodyTarget2DataStart(int[] _data)
	{
		int blockStart = getTrainingBodyTarget1DataStart(_data);
		int waveStart = getTargetWaveDataStart(_data, blockStart);
		return waveStart + _data[blockStart + 2] * TARGET_WAVE_DATA_COL_COUNT;
	}

	public static int getTrainingBodyTarget3DataStart(int[] _data)
	{
		int blockStart = getTrainingBodyTarget2DataStart(_data);
		int waveStart = getTargetWaveDataStart(_data, blockStart);
		return waveStart + _data[blockStart + 2] * TARGET_WAVE_DATA_COL_COUNT;
	}

	public static int getTrainingBarrelDataStart(int[] _data)
	{
		int blockStart = getTrainingBodyTarget3DataStart(_data);
		int waveStart = getTargetWaveDataStart(_data, blockStart);
		return waveStart + _data[blockStart + 2] * TARGET_WAVE_DATA_COL_COUNT;
	}

	public static int getTrainingBottleDataStart(int[] _data)
	{
		int blockStart = getTrainingBarrelDataStart(_data);
		int waveStart = getTargetWaveDataStart(_data, blockStart);
		return waveStart + _data[blockStart + 2] * TARGET_WAVE_DATA_COL_COUNT;
	}

	/// <summary>
	/// Splits the kind-3 item's large texture into its first 12 characters plus two two-digit
	/// numbers at positions 12 and 14, each reduced by one. Example: digits "0302" there give "2"
	/// and "1". A texture shorter than 16 characters makes Substring throw.
	/// </summary>
	public static string[] getCharacterData(int _idx)
	{
		string[] parts = new string[3];
		string texture = ItemFullData[3][_idx][ITEM_LARGE_TEXTURE];
		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log("LevelData getCharacterData()=" + texture);
		}
		parts[0] = texture.Substring(0, 12);
		parts[1] = (UnityBuiltins.parseInt(texture.Substring(12, 2)) - 1).ToString();
		parts[2] = (UnityBuiltins.parseInt(texture.Substring(14, 2)) - 1).ToString();
		return parts;
	}

	public static string getItemDataPrefabName(int _kind, int _idx)
	{
		return ItemFullData[_kind][_idx][ITEM_PREFAB_NAME];
	}

	public static string getItemDataItemName(int _kind, int _idx)
	{
		return ItemFullData[_kind][_idx][ITEM_ITEM_NAME];
	}

	/// <summary>
	/// Reads the skill type and skill level columns of a kind-3 item. A value of -1 marks no skill,
	/// which the callers below test.
	/// </summary>
	public static int[] getItemDataSkillTypeLv(int _idx)
	{
		int type = UnityBuiltins.parseInt(ItemFullData[3][_idx][CHARACTER_SKILL_TYPE]);
		int level = UnityBuiltins.parseInt(ItemFullData[3][_idx][CHARACTER_SKILL_LEVEL]);
		return new int[2] { type, level };
	}

	/// <summary>
	/// Returns value 1, value 2 and cooldown. Each is 0 when the type is -1 or when its column does
	/// not parse, because TryParse writes 0 on failure.
	/// </summary>
	public static int[] getItemDataSkillDataValue(int _idx)
	{
		int[] values = new int[3];
		int[] itemDataSkillTypeLv = getItemDataSkillTypeLv(_idx);
		if (itemDataSkillTypeLv[0] != -1)
		{
			int.TryParse(CharacterSkillData[itemDataSkillTypeLv[0]][itemDataSkillTypeLv[1]][SKILL_VALUE1], out values[0]);
			int.TryParse(CharacterSkillData[itemDataSkillTypeLv[0]][itemDataSkillTypeLv[1]][SKILL_VALUE2], out values[1]);
			int.TryParse(CharacterSkillData[itemDataSkillTypeLv[0]][itemDataSkillTypeLv[1]][SKILL_CD_TIME], out values[2]);
		}
		if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.Log(" getItemDataSkillData - " + values[0] + ":" + values[1] + ":" + values[2]);
		}
		return values;
	}

	public static string getSkillTexture(int _idx)
	{
		return getSkillTexture(getItemDataSkillTypeLv(_idx));
	}

	/// <summary>
	/// Returns an empty string before any table lookup when either the type or the level is -1.
	/// </summary>
	public static string getSkillTexture(int[] skill_type_lv)
	{
		if (skill_type_lv[0] == -1 || skill_type_lv[1] == -1)
		{
			return string.Empty;
		}
		return CharacterSkillData[skill_type_lv[0]][skill_type_lv[1]][SKILL_TEXTURE];
	}

	/// <summary>
	/// Puts the price in slot 0 when the use-coin column parses to 0, and in slot 1 otherwise,
	/// leaving the other slot at -1. Example: use-coin "1" and cost "500" give {-1, 500}.
	/// </summary>
	public static int[] getItemDataCost(int _type, int _id)
	{
		int[] cost = new int[2] { -1, -1 };
		int useCoin = UnityBuiltins.parseInt(ItemFullData[_type][_id][ITEM_USE_COIN]);
		if (useCoin == 0)
		{
			cost[0] = UnityBuiltins.parseInt(ItemFullData[_type][_id][ITEM_COST]);
		}
		else
		{
			cost[1] = UnityBuiltins.parseInt(ItemFullData[_type][_id][ITEM_COST]);
		}
		return cost;
	}

	public static float getWeaponShotMode(int _kind, int _idx)
	{
		return RuntimeServices.UnboxSingle(Weapons_Data_List[_kind][_idx][0]);
	}

	/// <summary>
	/// Reads the same offsets as getWeaponDataReload, but as a float and without clamping the
	/// level.
	/// </summary>
	public static float getWeaponReloadTime(int _kind, int _idx, int _lv)
	{
		return RuntimeServices.UnboxSingle(Weapons_Data_List[_kind][_idx][26 + _lv]);
	}

	public static float getWeaponLoadTime(int _kind, int _idx, int _lv)
	{
		return RuntimeServices.UnboxSingle(Weapons_Data_List[_kind][_idx][28 + _lv]);
	}

	public static bool getWeaponIsShotgun(int _kind, int _idx)
	{
		return getWeaponAnimatorDataIndex(_kind, _idx) == AnimatorData.Shotgun;
	}

	public static bool getWeaponIsFireLoad(int _kind, int _idx)
	{
		// True only when offset 1 compares equal to 2 under Boo's runtime equality.
		return RuntimeServices.EqualityOperator(Weapons_Data_List[_kind][_idx][1], 2);
	}

	public static string getWeaponAnimatorDataControllerName(string model_name, int _kind, int _idx)
	{
		return AnimatorData.getAnimatorControllerPath(getWeaponAnimatorDataIndex(_kind, _idx), model_name);
	}

	/// <summary>
	/// Levels outside 0 to 3 fall back to level 0 instead of reading a neighbouring column. The
	/// getters below do the same for the range 0 to 1.
	/// </summary>
	public static int getWeaponDataDamage(int _kind, int _idx, int _lv)
	{
		if (_lv < 0 || _lv > 3)
		{
			_lv = 0;
		}
		return RuntimeServices.UnboxInt32(Weapons_Data_List[_kind][_idx][6 + _lv]);
	}

	public static int getWeaponDataMagazineCount(int _kind, int _idx, int _lv)
	{
		if (_lv < 0 || _lv > 1)
		{
			_lv = 0;
		}
		return RuntimeServices.UnboxInt32(Weapons_Data_List[_kind][_idx][14 + _lv]);
	}

	public static int getWeaponDataRecoil(int _kind, int _idx, int _lv)
	{
		if (_lv < 0 || _lv > 1)
		{
			_lv = 0;
		}
		return RuntimeServices.UnboxInt32(Weapons_Data_List[_kind][_idx][19 + _lv]);
	}

	public static int getWeaponDataReload(int _kind, int _idx, int _lv)
	{
		if (_lv < 0 || _lv > 1)
		{
			_lv = 0;
		}
		return RuntimeServices.UnboxInt32(Weapons_Data_List[_kind][_idx][26 + _lv]);
	}

	public static int getWeaponDataLoad(int _kind, int _idx, int _lv)
	{
		if (_lv < 0 || _lv > 1)
		{
			_lv = 0;
		}
		return RuntimeServices.UnboxInt32(Weapons_Data_List[_kind][_idx][28 + _lv]);
	}

	public static int getWeaponDataSinper(int _kind, int _idx)
	{
		return RuntimeServices.UnboxInt32(Weapons_Data_List[_kind][_idx][30]);
	}

	public static int getWeaponDataGrenade(int _kind, int _idx)
	{
		return RuntimeServices.UnboxInt32(Weapons_Data_List[_kind][_idx][33]);
	}

	public static int getWeaponAnimatorDataIndex(int _kind, int _idx)
	{
		return RuntimeServices.UnboxInt32(Weapons_Data_List[_kind][_idx][35]);
	}

	public static int getGunShopLayout(int _kind, int _idx)
	{
		return RuntimeServices.UnboxInt32(Weapons_Data_List[_kind][_idx][36]);
	}

	/// <summary>
	/// Counts both the Pistol and the ColtAnaconda animator indexes as pistols.
	/// </summary>
	public static bool isPistolWeapon(int _kind, int _idx)
	{
		int animatorIndex = getWeaponAnimatorDataIndex(_kind, _idx);
		return animatorIndex == AnimatorData.Pistol || animatorIndex == AnimatorData.ColtAnaconda;
	}

	/// <summary>
	/// Splits the id by hundreds. Example: 203 reads group 2, entry 3.
	/// </summary>
	public static UnityScript.Lang.Array getAIData(int AI_ID, int subType)
	{
		int group = AI_ID / 100;
		int entry = AI_ID % 100;
		return NPC_AI_DATA[group][entry][subType];
	}

	/// <summary>
	/// Copies the profile row into a new int array by unboxing each element.
	/// </summary>
	public static int[] getNpcProfileData(int npcID)
	{
		UnityScript.Lang.Array profile = NPC_PROFILE[npcID];
		int[] profileData = new int[profile.length];
		for (int i = 0; i < profile.length; i++)
		{
			profileData[i] = RuntimeServices.UnboxInt32(profile[i]);
		}
		return profileData;
	}

	public static int[] getLevelData()
	{
		return getLevelData(ConstInstance.mainLevelSelectIndex, ConstInstance.subLevelSelectIndex);
	}

	/// <summary>
	/// Copies the level row into a new int array, so each call gets its own copy. decreaseNpcCount
	/// changes only the copy it is given.
	/// </summary>
	public static int[] getLevelData(int mainIndex, int subIndex)
	{
		UnityScript.Lang.Array row = Level_Data[mainIndex][subIndex];
		int[] levelData = new int[row.length];
		for (int i = 0; i < row.length; i++)
		{
			levelData[i] = RuntimeServices.UnboxInt32(row[i]);
		}
		return levelData;
	}

	/// <summary>
	/// Instantiates the model prefab, then configures its ModelBodyAnimator. Model indexes come
	/// from the MODELLIST row and weapons from EQUIPLIST, with -1 giving an empty name. The
	/// animator controller is loaded only when AnimatorData returns a non-empty path for the model
	/// name.
	/// </summary>
	public static GameObject LoadModelPrefab(int NpcIdx, int EquipIdx1, int EquipIdx2, int animator_idx)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/npc/" + MODELLIST[NpcIdx][0]));
		if (gameObject != null)
		{
			ModelBodyAnimator component = gameObject.GetComponent<ModelBodyAnimator>();
			component.SetModelIndex(RuntimeServices.UnboxInt32(MODELLIST[NpcIdx][1]), RuntimeServices.UnboxInt32(MODELLIST[NpcIdx][2]), animator_idx);
			component.SetWeaponName("prefab/weapons/", EquipIdx1 == -1 ? string.Empty : EQUIPLIST[EquipIdx1], EquipIdx2 == -1 ? string.Empty : EQUIPLIST[EquipIdx2]);
			string animatorControllerPath = AnimatorData.getAnimatorControllerPath(animator_idx, (string)RuntimeServices.Coerce(MODELLIST[NpcIdx][0], typeof(string)));
			if (animatorControllerPath != string.Empty)
			{
				component.setAnimatorController((RuntimeAnimatorController)Resources.Load(animatorControllerPath));
			}
		}
		else if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogError("LoadModelPrefab : " + MODELLIST[NpcIdx][0] + "  is Empty!");
		}
		return gameObject;
	}

	/// <summary>
	/// Only instantiates the prefab and configures nothing on it.
	/// </summary>
	public static GameObject LoadModelPrefab(int NpcIdx)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/npc/" + MODELLIST[NpcIdx][0]));
		if (gameObject != null)
		{
		}
		else if (UnityEngine.Debug.isDebugBuild)
		{
			UnityEngine.Debug.LogError("LoadModelPrefab : " + MODELLIST[NpcIdx][0] + "  is Empty!");
		}
		return gameObject;
	}

	/// <summary>
	/// NPC records sit back to back in the level row. Example: with NPC_DATA_COL_COUNT 28, column
	/// 23 of NPC 2 is element 2 * 28 + 23 = 79.
	/// </summary>
	public static int getNpcLevelColumnData(int[] leveldata, int npcIdx, int col)
	{
		return leveldata[npcIdx * NPC_DATA_COL_COUNT + col];
	}

	public static int getNpcModel(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 14);
	}

	public static int getNpcAnimatorIdx(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 15);
	}

	public static int getNpcEquipment1(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 16);
	}

	public static int getNpcEquipment2(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 17);
	}

	public static int getNpcProfile(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 18);
	}

	public static int getNpcPointKind(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 19);
	}

	public static int getNpcWaveStart(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 20);
	}

	public static int getNpcAttack(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 21);
	}

	public static int getNpcHP(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 22);
	}

	public static int getNpcCount(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 23);
	}

	/// <summary>
	/// Decrements the count column in place on the caller's array, with no lower bound applied.
	/// </summary>
	public static void decreaseNpcCount(int[] leveldata, int npcIdx)
	{
		leveldata[npcIdx * NPC_DATA_COL_COUNT + 23]--;
	}

	public static int getNpcCountLimit(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 24);
	}

	public static int getNpcWeight(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 25);
	}

	/// <summary>
	/// Money is column 27 and score is column 26, so these two getters are listed out of column
	/// order.
	/// </summary>
	public static int getNpcMoney(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 27);
	}

	public static int getNpcScore(int[] leveldata, int npcIdx)
	{
		return getNpcLevelColumnData(leveldata, npcIdx, 26);
	}

	/// <summary>
	/// Three achievements share a group, and the name is the group's base text plus the tier from 1
	/// to 3. Example: id 7 gives group 2, tier 1, and the suffix "2".
	/// </summary>
	public static string getAchieveimentName(int _achieveimentID)
	{
		int group = _achieveimentID / 3;
		int tier = _achieveimentID % 3;
		return achievementString[ConstInstance.buildLocal][group][0] + (tier + 1);
	}

	/// <summary>
	/// The group picks the text, but the value substituted into it comes from Archievement_Value at
	/// the full id.
	/// </summary>
	public static string getAchieveimentDescription(int _achieveimentID, string color)
	{
		int group = _achieveimentID / 3;
		return achievementString[ConstInstance.buildLocal][group][1].Replace("##1", "[" + color + "]" + Archievement_Value[_achieveimentID] + "[-]");
	}

	public static int getAchieveimentTargetValue(int _achieveimentID)
	{
		return Archievement_Value[_achieveimentID];
	}

	public static string getAchieveimentAwardName()
	{
		return achievementUIString[ConstInstance.buildLocal][0];
	}

	public static int getAchieveimentAwardValue(int _achieveimentID)
	{
		return Archievement_Award[_achieveimentID];
	}

	public static string getAchieveimentCompletedString()
	{
		return achievementUIString[ConstInstance.buildLocal][1];
	}

	public static string getRewardString()
	{
		return RatingString[ConstInstance.buildLocal][1].Replace("##1", RatingReward.ToString());
	}

	public static string getDailyGiftDayString(int dayCount)
	{
		return DailyGiftString[ConstInstance.buildLocal][0].Replace("##1", dayCount.ToString());
	}

	/// <summary>
	/// An empty color inserts the text as it is. Any other color wraps the text in color tags.
	/// </summary>
	public static string getFreeGiftString(int _idx, string _str, string _color1)
	{
		return FreeGiftString[ConstInstance.buildLocal][_idx].Replace("##1", _color1 == string.Empty ? _str : "[" + _color1 + "]" + _str + "[-]");
	}

	public static string getNotificationString(int _idx)
	{
		return NotificationString[ConstInstance.buildLocal][_idx];
	}

	/// <summary>
	/// Picks localized text per type and item, then substitutes column 1 of the matching
	/// SafeHouseItemData row into "##1".
	/// </summary>
	public static string getSafeHouseItemInfo(int _typeIndex, int _itemIndex, string color)
	{
		return SafeHouseString[ConstInstance.buildLocal][_typeIndex][_itemIndex][1].Replace("##1", "[" + color + "]" + SafeHouseItemData[_typeIndex][_itemIndex][1] + "[-]");
	}
}
