using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's state across scenes: the level selected, the wallet, the equipment, the stars, the
/// safe house, the missions, the gifts and the build's flavour flags. Its object lives through
/// scene loads and holds the LevelLoadFade; the wallet, teaching, stars, safe house, missions and
/// free gift are saved by writeFile to save.txt under Application.persistentDataPath and read back
/// when it wakes.
/// </summary>
[Serializable]
public class ConstInstance : MonoBehaviour
{
	public enum Sound { ButtonClick = 0, ItemGet = 2, HelpButtonClick = 3 }

	[NonSerialized] public static ConstInstance instance;
	public LevelLoadFade levelLoadFade;
	[NonSerialized] public static GameControlBase gameControl;

	[NonSerialized] public static int mainLevelSelectIndex = 1;
	[NonSerialized] public static int subLevelSelectIndex;
	[NonSerialized] public static int buildLocal;
	[NonSerialized] public static GameMode gameMode;
	[NonSerialized] public static bool dynamicMode;
	[NonSerialized] public static int[] missionEventAct = new int[16];
	[NonSerialized] public static MissionEvent[] missionEventData = { new MissionEvent(0, 9, 0, 1, 0), new MissionEvent(1, 12, 0, 0, 0) };

	/// <summary>0 until the teaching stages (1-0, 1-1, 1-2) are cleared, then 1; teachingSubLevel is the next to teach.</summary>
	[NonSerialized] public static int hasTeaching;
	[NonSerialized] public static int helpShowCount = 1;
	[NonSerialized] public static int teachingSubLevel;
	[NonSerialized] public static bool useSecondaryWeapon;
	[NonSerialized] public static bool openStorefromGame;
	[NonSerialized] public static bool openUpgradingPage;
	[NonSerialized] public static int GunShopUpgradeTabIndex;
	[NonSerialized] public static bool openTrainingfromStore;
	[NonSerialized] public static bool isFadeLoadingLevel;

	[NonSerialized] public static bool useVELNENO_IAP;
	[NonSerialized] public static bool useFENC_IAP;
	[NonSerialized] public static bool isTrialVersion = true;
	[NonSerialized] public static int trialLastLevel = 3;
	[NonSerialized] public static bool useAdMob = true;
	[NonSerialized] public static bool useAdwo;
	[NonSerialized] public static bool useUmeng;
	[NonSerialized] public static bool usePaladinJinOfferBanner;
	[NonSerialized] public static bool showAdMobDebug;
	[NonSerialized] public static int operatorChannel;
	[NonSerialized] public static bool useTapJoy;
	[NonSerialized] public static bool useTNKOfferWall;
	[NonSerialized] public static bool useYijifenOfferWall;
	[NonSerialized] public static bool usePaladinJinOfferWall;

	[NonSerialized] public static int freeGiftState;
	[NonSerialized] public static int freeGiftWeaponKind;
	[NonSerialized] public static int freeGiftWeaponIndex;
	[NonSerialized] public static int freeGiftMercenaryIndex;
	[NonSerialized] public static int freeGiftAmount;
	[NonSerialized] public static int hasDailyGift;
	[NonSerialized] public static int lastDailyGiftDay;

	[NonSerialized] public static int sound_btn = (int)Sound.ButtonClick;
	[NonSerialized] public static int lastSound = -1;
	[NonSerialized] public static Effect_Level effectLevel = Effect_Level.High;

	[NonSerialized] public static int playerCash;
	[NonSerialized] public static int playerCoin;
	/// <summary>The equipped item ids: 0 primary weapon, 1 secondary weapon, 2 grenade, 3 character.</summary>
	[NonSerialized] public static int[] levelEquipment = { 0, 0, 0, 0 };
	[NonSerialized] public static int[] equipmentIndex = { 0, 1, 2 };

	/// <summary>Stars by main level and sub-level (0 = not cleared).</summary>
	[NonSerialized] public static int[][] CampaignLevelData = LevelResourceLoader.level_name.Select(m => new int[m.Length]).ToArray();
	/// <summary>By safe-house type: per item its state (SafeHouseItemState) and its progress.</summary>
	[NonSerialized] public static int[][] SafeHouseItems = LevelData.SafeHouseItemData.Select(t => new int[t.Length * 2]).ToArray();

	public static string savePath { get { return Path.Combine(Application.persistentDataPath, "save.txt"); } }

	public virtual void Awake()
	{
		if (instance && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		if (!levelLoadFade) levelLoadFade = GetComponent<LevelLoadFade>();
		if (!levelLoadFade) levelLoadFade = (LevelLoadFade)gameObject.AddComponent(typeof(LevelLoadFade));
		readFile();
	}

	public static int getLevelDataEquipmentID(int slot) { return levelEquipment[slot]; }

	public static int getEquipmentIndex(int slot) { return equipmentIndex[slot]; }

	/// <summary>The tutorial levels (main level 1) are played in teaching mode until the tutorial is done.</summary>
	public static bool isTeaching()
	{
		return hasTeaching == 0 && mainLevelSelectIndex == 1 && subLevelSelectIndex == teachingSubLevel;
	}

	public static Effect_Level getEffectLevel() { return effectLevel; }

	/// <summary>[0] 1 for a weapon or mercenary gift (freeGiftState 1 or 2), [1] cash (state 3), [2] other cash (state 4).</summary>
	public static int[] getFreeGiftRewardInfo()
	{
		return new int[] { freeGiftState == 1 || freeGiftState == 2 ? 1 : 0, freeGiftState == 3 ? freeGiftAmount : 0, freeGiftState == 4 ? freeGiftAmount : 0 };
	}

	public static string getLevelDataItemName(int kind, int index) { return LevelData.getItemDataItemName(kind, index); }

	public static void PlaySound(int sound) { lastSound = sound; }

	public static void PlaySound(Sound sound) { PlaySound((int)sound); }

	public static bool missionEventCheckAward() { return missionEventData.Any(e => e.checkAward()); }

	public static int getAllStageStar() { return CampaignLevelData.Sum(m => m.Sum()); }

	/// <summary>True once a day; hasDailyGift becomes the day in a row (1..7) of today's gift.</summary>
	public static bool getDailyGift()
	{
		int today = (int)(DateTime.Today - DateTime.MinValue).TotalDays;
		if (lastDailyGiftDay == today) return false;
		hasDailyGift = lastDailyGiftDay == today - 1 ? hasDailyGift % 7 + 1 : 1;
		lastDailyGiftDay = today;
		return true;
	}

	/// <summary>The resource's name for the build's locale (locale 0 keeps the name).</summary>
	public static string GetResourceName(string name) { return buildLocal == 0 ? name : name + "_" + buildLocal; }

	public static void updatePlayerCoin(int coin) { playerCoin += coin; }

	public static void updatePlayerCash(int cash) { playerCash += cash; }

	public static void SubmitScore(string boardId, int score, bool showBoard) { Leaderboard.ReportScore(boardId, score); }

	/// <summary>The scores of the safe-house items whose reward was taken.</summary>
	public static int getSafeHouseTotalScore()
	{
		int total = 0;
		for (int t = 0; t < SafeHouseItems.Length; t++)
			for (int i = 0; i * 2 < SafeHouseItems[t].Length; i++)
				if (SafeHouseItems[t][i * 2] == (int)SafeHouseItemState.RewardFinish) total += int.Parse(LevelData.SafeHouseItemData[t][i][2]);
		return total;
	}

	public static void writeFile()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		var lines = new List<string> { "cash=" + playerCash, "coin=" + playerCoin, "missionAct=" + string.Join(",", missionEventAct), "dailyGift=" + hasDailyGift + "," + lastDailyGiftDay, "teaching=" + hasTeaching + "," + teachingSubLevel, "freeGift=" + freeGiftState + "," + freeGiftAmount };
		lines.AddRange(CampaignLevelData.Select(m => "stars=" + string.Join(",", m)));
		lines.AddRange(SafeHouseItems.Select(t => "safeHouse=" + string.Join(",", t)));
		lines.AddRange(missionEventData.Select(e => "mission=" + string.Join(",", e.ToIntAry())));
		File.WriteAllLines(savePath, lines);
	}

	public static void readFile()
	{
		if (!File.Exists(savePath)) return;
		var stars = new List<int[]>();
		var safeHouse = new List<int[]>();
		var missions = new List<MissionEvent>();
		foreach (string line in File.ReadAllLines(savePath))
		{
			string[] kv = line.Split('=');
			int[] v = kv[1].Split(',').Select(int.Parse).ToArray();
			switch (kv[0])
			{
			case "cash": playerCash = v[0]; break;
			case "coin": playerCoin = v[0]; break;
			case "missionAct": missionEventAct = v; break;
			case "dailyGift": hasDailyGift = v[0]; lastDailyGiftDay = v[1]; break;
			case "teaching": hasTeaching = v[0]; teachingSubLevel = v[1]; break;
			case "freeGift": freeGiftState = v[0]; freeGiftAmount = v[1]; break;
			case "stars": stars.Add(v); break;
			case "safeHouse": safeHouse.Add(v); break;
			case "mission": missions.Add(new MissionEvent(v[0], v[1], v[2], v[3], v[4])); break;
			}
		}
		CampaignLevelData = stars.ToArray();
		SafeHouseItems = safeHouse.ToArray();
		missionEventData = missions.ToArray();
	}
}
