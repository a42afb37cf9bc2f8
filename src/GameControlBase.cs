/*
 * Holds the stage's run state and the steps the game takes outside the waves. Awake copies each
 * NPC type's slice of the selected level row into current_level_npcs, sizes
 * saveUpWaveEnemyGameObject to the total NPC count, loads the time and wave limits, and looks up
 * any handler that was not assigned. Pause, game over and revive change gameStatus and
 * Time.timeScale together. While the pause menu is shown, gameStatusBeforePause holds the status
 * to return to. The wave and NPC methods at the end are empty defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// The stage's state beside GameControl's waves: the game status and its timers, pause, the
/// power-ups, the counters and labels, and the start, the end and the revive of a game. On Awake
/// it reads the selected level's row, registers itself with ConstInstance and AI_Base, and finds
/// the handlers of the scene. The wave methods are GameControl's.
/// </summary>
[Serializable]
public class GameControlBase : MonoBehaviour
{
	public static int GAME_STATUS_LOAD = 0;
	public static int GAME_STATUS_LOAD_DEAD = 1;
	public static int GAME_STATUS_SHOW_MISSION_TIPS = 2;
	public static int GAME_STATUS_SHOW_HELP = 3;
	public static int GAME_STATUS_INIT = 4;
	public static int GAME_STATUS_RUN = 5;
	public static int GAME_STATUS_GAMEOVER = 6;
	public static int GAME_STATUS_RESULT = 7;
	public static int GAME_STATUS_PAUSE = 8;
	public static int GAME_STATUS_SLOWMOTION = 9;

	public int gameStatus;
	public bool isPause;
	public bool isDelayPause;

	public InputControl inputControl;
	public GameObject gamePanel;
	public GameObject pauseMenu;
	public MissionTipsHandler missionTipsHandler;
	public PlayerScript playerScript;
	public PlayerInfo playerInfo = new PlayerInfo();
	public GameHelpHandler helpHandler;
	public AI_VIP ai_VIP;
	public MusicObject musicScript;
	public GameTeachHandler gameTeachHandler;
	public GameResultHandler gameResultHandler;
	public GodModeScript godModeScript;
	public MoveGameObject[] movegameobjects = new MoveGameObject[0];
	public AnimatedNGUIObject animatedNGUIObject;
	public UnityEngine.Object myShowStageLevelObject;
	public bool isShowStageWord;

	public bool isSlowMotion;
	public bool isSlowMotionMode;
	public float slowMotionTimeModeCnt;
	public float slowMotionTimeMode;
	/// <summary>
	/// The normal time scale. It is applied in Awake, when a pause ends without slow motion, and at
	/// game over.
	/// </summary>
	public float currentTimeScale = 1f;
	public bool isGodMode;
	public float godModeTimeCnt;
	public float godModeTime;
	public GameObject godModeParticle;
	public bool isPowerUpMode;
	public float powerUpModeTimeCnt;
	public float powerUpModeTime;
	public float powerUpModeNum = 1f;
	public GameObject powerUpParticle;
	public GameObject medicParticle;
	public GameObject playerModel;
	public bool isAmmoUnlimitedMode;
	public float ammoUnlimitedModeTimeCnt;
	public float ammoUnlimitedModeTime = 10f;

	public float timeLeft;
	public GAME_RESULT gameResult;
	public int hostageSaveCount;
	public int hostageKillCount;
	public int generateOverlap_count;
	public int preyMissMax;
	public float wavePassTime;
	public float waveLimitTime;
	public float gameOverTimePass;
	/// <summary>
	/// Real seconds, measured from the gameOverTimePass mark.
	/// </summary>
	public float gameOverTimePeriod = 3f;
	public GameObject gui_failMask;
	public REVIVE_STATE reviveState = REVIVE_STATE.REVIVE_NONE;
	public float askReviveTimeCnt;
	/// <summary>
	/// Real seconds the revive question stays open; doGameOver turns this into a deadline stored in
	/// askReviveTimeCnt.
	/// </summary>
	public float askReviveTime = 10f;
	/// <summary>
	/// The time scale while a revive is asked: at 0.2 the game runs at a fifth of normal speed.
	/// </summary>
	public float slowMotionReviveScale = 0.2f;
	public float BossWarringTime = 3f;

	public Hashtable WayPointCheck = new Hashtable();
	public Hashtable preFirstWaveWayPointCheck = new Hashtable();
	public Hashtable preSecondWaveWayPointCheck = new Hashtable();
	public bool isWaveOverlap;
	public Hashtable usedModel = new Hashtable();
	public int generateTotalNpcCount;
	public int[] huntingGenerateOverlapCnt = new int[0];
	public float[] huntingWaveIntervalTime = new float[0];
	public int generateFixPoint_count;
	public float waveIntervalPass;
	public float waveIntervalTime;
	public int LeftHostageCount;
	public int LeftNpcCount;
	public bool loaddead;
	public Hashtable current_level_npcs = new Hashtable();
	public GameObject[] saveUpWaveEnemyGameObject = new GameObject[0];

	public UILabel gui_leftCount;
	public UILabel gui_waveCount;
	public UILabel gui_totalEnemy;
	public UILabel gui_hitScore;
	public UILabel gui_hitMoney;
	public UISprite gui_hitTexture_icon;
	public UILabel gui_playerHP;

	/// <summary>
	/// Hostages open to enemies. updateHostage keeps each one at most once, and getTargetHostage
	/// drops destroyed ones.
	/// </summary>
	readonly List<AI_HOSTAGE_BASE> targetHostages = new List<AI_HOSTAGE_BASE>();
	/// <summary>
	/// The status the pause menu replaced; it is restored when the menu closes.
	/// </summary>
	int gameStatusBeforePause;

	/// <summary>In hunting mode the meat is the prey killed.</summary>
	public int huntingMeat { get { return playerInfo.killCount; } }

	/// <summary>Sets up the selected level: the mode, the NPC rows, the limits and the handlers.</summary>
	public virtual void Awake()
	{
		// Registered at the top of Awake, so other objects' Start and later calls find this
		// control through ConstInstance and AI_Base.
		ConstInstance.gameControl = this;
		AI_Base.gameControl = this;
		// The row is a flat int array: fixed columns named by LEVEL_DATA_COL, then NPC_TYPE_COUNT
		// blocks of NPC_DATA_COL_COUNT ints each, beginning at NPC_DATA_START.
		int[] row = LevelData.getLevelData();
		ConstInstance.gameMode = (GameMode)row[LEVEL_DATA_COL.GAME_MODE];
		// A stage is dynamic when the first level name of the selected main and sub level contains
		// "_Move_".
		ConstInstance.dynamicMode = LevelResourceLoader.level_name[ConstInstance.mainLevelSelectIndex][ConstInstance.subLevelSelectIndex][0].Contains("_Move_");
		int npcTotal = 0;
		for (int i = 0; i < row[LEVEL_DATA_COL.NPC_TYPE_COUNT]; i++)
		{
			int[] npc = new int[LevelData.NPC_DATA_COL_COUNT];
			// Block i starts at NPC_DATA_START + i * NPC_DATA_COL_COUNT. With a start of 20 and 6
			// columns, type i = 2 copies row[32] through row[37]. A row shorter than the blocks it
			// declares makes Array.Copy throw.
			System.Array.Copy(row, i * LevelData.NPC_DATA_COL_COUNT + LevelData.NPC_DATA_START, npc, 0, npc.Length);
			// Keys are the boxed type indexes 0 to NPC_TYPE_COUNT - 1.
			current_level_npcs[i] = npc;
			npcTotal += LevelData.getNpcCount(row, i);
		}
		// Sized to the sum of getNpcCount over every type; a level with no NPC types gets an empty
		// array.
		saveUpWaveEnemyGameObject = new GameObject[npcTotal];
		timeLeft = row[LEVEL_DATA_COL.TIME_LIMIT];
		// The stored column is divided by ten, so a value of 25 gives 2.5 seconds.
		waveIntervalTime = row[LEVEL_DATA_COL.WAVE_INTERVAL] / 10f;
		waveLimitTime = row[LEVEL_DATA_COL.WAVE_LIMIT_TIME];
		generateOverlap_count = row[LEVEL_DATA_COL.OVERLAP_COUNT];
		// Overlap is on only when the count is positive; zero or a negative count turns it off.
		isWaveOverlap = generateOverlap_count > 0;
		preyMissMax = row[3];
		gameStatus = GAME_STATUS_LOAD;
		// Time.timeScale is global and keeps whatever the previous scene left, so the normal scale
		// is set again at load.
		Time.timeScale = currentTimeScale;
		// Each handler not set in the Inspector is looked up in the scene and stays null if none
		// exists. setPause and doGameOver call inputControl without a check, so the scene must
		// hold an InputControl.
		if (!inputControl) inputControl = FindObjectOfType(typeof(InputControl)) as InputControl;
		if (!missionTipsHandler) missionTipsHandler = FindObjectOfType(typeof(MissionTipsHandler)) as MissionTipsHandler;
		if (!playerScript) playerScript = FindObjectOfType(typeof(PlayerScript)) as PlayerScript;
		if (!helpHandler) helpHandler = FindObjectOfType(typeof(GameHelpHandler)) as GameHelpHandler;
		if (!gameResultHandler) gameResultHandler = FindObjectOfType(typeof(GameResultHandler)) as GameResultHandler;
		if (!gameTeachHandler) gameTeachHandler = FindObjectOfType(typeof(GameTeachHandler)) as GameTeachHandler;
	}

	public virtual void Start()
	{
		// gameMode was set in Awake, which runs before Start, so only VIP stages search for the
		// AI_VIP.
		if (ConstInstance.gameMode == GameMode.VIP && !ai_VIP) ai_VIP = FindObjectOfType(typeof(AI_VIP)) as AI_VIP;
	}

	public virtual void showPauseMenu(bool isShow)
	{
		if (pauseMenu) NGUITools.SetActive(pauseMenu, isShow);
		if (isShow)
		{
			gameStatusBeforePause = gameStatus;
			gameStatus = GAME_STATUS_PAUSE;
			setPause(true);
		}
		else
		{
			// The saved status comes back only if nothing replaced GAME_STATUS_PAUSE in the
			// meantime; for example, a game over set during the pause is kept.
			if (gameStatus == GAME_STATUS_PAUSE) gameStatus = gameStatusBeforePause;
			// Closing the menu does not resume input or time here; it only raises isDelayPause.
			isDelayPause = true;
		}
	}

	/// <summary>Pauses or resumes input and time; slow motion comes back after a pause.</summary>
	public virtual void setPause(bool pause)
	{
		isPause = pause;
		if (pause) inputControl.Pause();
		else inputControl.Resume();
		// Pausing always sets 0. Resuming picks SLOW_MOTION_NUMBER while slow-motion mode is on,
		// and currentTimeScale otherwise.
		Time.timeScale = pause ? 0f : isSlowMotionMode ? LevelData.SLOW_MOTION_NUMBER : currentTimeScale;
	}

	public virtual bool isPaused()
	{
		return isPause;
	}

	public virtual void doGameStart()
	{
		gameStatus = GAME_STATUS_RUN;
		// Every start resets the wave clock to 0.
		wavePassTime = 0;
		updateGUI();
	}

	/// <summary>
	/// Ends the game. A failed game first asks for a revive (slow motion until it is answered);
	/// then the NPCs stop attacking and the result follows after gameOverTimePeriod real seconds.
	/// </summary>
	public virtual void doGameOver()
	{
		// Only the first failure asks for a revive. Once reviveState has left REVIVE_NONE, a later
		// call goes straight on to the real game over.
		if (gameResult == GAME_RESULT.LEVEL_FAIL && reviveState == REVIVE_STATE.REVIVE_NONE)
		{
			reviveState = REVIVE_STATE.REVIVE_ASK;
			// The deadline is on the real-time clock, so the slow motion set below does not
			// stretch the ten-second wait.
			askReviveTimeCnt = Time.realtimeSinceStartup + askReviveTime;
			gameStatus = GAME_STATUS_SLOWMOTION;
			// At the default 0.2, one real second moves the game by 0.2 seconds.
			Time.timeScale = slowMotionReviveScale;
			return;
		}
		gameStatus = GAME_STATUS_GAMEOVER;
		// Marked on the real-time clock, which the time scale does not affect.
		gameOverTimePass = Time.realtimeSinceStartup;
		// Clearing the pause and restoring the normal scale lets a game over reached from slow
		// motion or a pause play at normal speed, while input stays paused.
		isPause = false;
		Time.timeScale = currentTimeScale;
		inputControl.Pause();
		if (gui_failMask) gui_failMask.SetActive(gameResult == GAME_RESULT.LEVEL_FAIL);
		// Every AI_Base in the scene stops attacking; FindObjectsOfType finds only active objects.
		foreach (AI_Base ai in FindObjectsOfType(typeof(AI_Base))) ai.stop_Attack();
	}

	/// <summary>The revive ask's skip answer.</summary>
	public virtual void OnButtonReviveSkip(GameObject button)
	{
		// This only records the answer. A later doGameOver sees that reviveState is no longer
		// REVIVE_NONE and ends the game.
		reviveState = REVIVE_STATE.REVIVE_SKIP;
	}

	public virtual void doReviveCancel()
	{
		// Marks the revive as failed and resumes input and time at the scale setPause chooses;
		// gameStatus is left as it is.
		reviveState = REVIVE_STATE.REVIVE_FAIL;
		setPause(false);
	}

	public virtual void updateGUI()
	{
		// The format pads to three digits: an hp of 7 shows as 007, and values over 999 show in
		// full.
		if (gui_playerHP) gui_playerHP.text = string.Format("{0:000}", playerInfo.hp);
		if (gui_leftCount) gui_leftCount.text = "En:" + LeftNpcCount;
		if (gui_totalEnemy) gui_totalEnemy.text = string.Format("{0:000}", generateTotalNpcCount);
	}

	/// <summary>Shows the stage word; it removes itself after two seconds.</summary>
	public virtual void AddShowStageLevelObject(int kind)
	{
		// The name carries the kind, such as ShowStageLevel2; RemoverMyObject's removeTime is set
		// to 2.
		var word = new GameObject("ShowStageLevel" + kind);
		((RemoverMyObject)word.AddComponent(typeof(RemoverMyObject))).removeTime = 2f;
		myShowStageLevelObject = word;
		isShowStageWord = true;
	}

	/// <summary>The player's model (the character's prefab, or a blank one when there is none).</summary>
	public virtual void createPlayerModel(bool isShow, string modelName, int bodyIndex, int headIndex, int[] shopIDs, int[] equipIndexes)
	{
		// Loads from Resources/Prefab/npc/. Resources.Load gives null when no prefab has that
		// name, and an empty object with the model's name is used instead.
		UnityEngine.Object prefab = Resources.Load("Prefab/npc/" + modelName);
		playerModel = prefab ? (GameObject)Instantiate(prefab) : new GameObject(modelName);
		// The model goes on the Player layer and starts hidden when isShow is false.
		playerModel.layer = LayerMask.NameToLayer("Player");
		playerModel.SetActive(isShow);
	}

	public virtual void clearAnimatedNGUI()
	{
		// Destroys the whole object of every active AnimatedNGUIObject, not just the component.
		// Unity completes the destruction after the current update.
		foreach (AnimatedNGUIObject label in FindObjectsOfType(typeof(AnimatedNGUIObject))) Destroy(label.gameObject);
	}

	/// <summary>Puts time back before the scene is left.</summary>
	public virtual void reset()
	{
		// Sets the scale to 1 rather than currentTimeScale, and clears pause and slow motion.
		isPause = false;
		isSlowMotionMode = false;
		Time.timeScale = 1f;
	}

	public virtual void updateheadShot()
	{
		playerInfo.headShotCount++;
	}

	/// <summary>The bad-news flash of the counters (an escaped prey, a killed hostage).</summary>
	public virtual void doUIAnimation1()
	{
		// TweenColor.Begin tweens the label to red over half a second.
		if (gui_leftCount) TweenColor.Begin(gui_leftCount.gameObject, 0.5f, Color.red);
	}

	/// <summary>The good-news flash of the counters (a saved hostage).</summary>
	public virtual void doUIAnimation2()
	{
		if (gui_leftCount) TweenColor.Begin(gui_leftCount.gameObject, 0.5f, Color.cyan);
	}

	/// <summary>The profile's run-attack chance in percent.</summary>
	public virtual int getRunAttackNumber(int[] profile, int aiType)
	{
		// A profile too short to hold the RUN_ATTACK column counts as 0 percent.
		return profile.Length > (int)NPC_PROFILE_POS.RUN_ATTACK ? profile[(int)NPC_PROFILE_POS.RUN_ATTACK] : 0;
	}

	/// <summary>True when the point allows only the run-attack AI.</summary>
	public virtual bool onlyRunAttackAI(int pointIdx)
	{
		EnemyWayPoint point = EnemyWayPoint.Find(pointIdx);
		// A waypoint that is not found gives false.
		return point && point.flags_AI_Type == 4;
	}

	/// <summary>Registers a hostage that enemies may target, or takes it off.</summary>
	public virtual void updateHostage(bool isAvailable, AI_HOSTAGE_BASE hostage)
	{
		// Removing first keeps each hostage in the list only once, however often it is registered.
		// Removing one that is not listed does nothing.
		targetHostages.Remove(hostage);
		if (isAvailable) targetHostages.Add(hostage);
	}

	/// <summary>A registered hostage still alive, or null.</summary>
	public virtual AI_HOSTAGE_BASE getTargetHostage()
	{
		// A destroyed hostage tests false through Unity's object check, so it is dropped before
		// one is picked.
		targetHostages.RemoveAll(h => !h);
		// The int Range excludes its upper bound, so with three hostages the index is 0, 1 or 2.
		return targetHostages.Count > 0 ? targetHostages[UnityEngine.Random.Range(0, targetHostages.Count)] : null;
	}

	/// <summary>
	/// From here on the methods do nothing and return neutral values: 0, -1, false, null, or the
	/// array passed in.
	/// </summary>
	public virtual void Update() { }
	public virtual void InitWaves() { }
	public virtual int findIDIndex(Array IDArray, int newID) { return 0; }
	public virtual int setNpcPoint(int npcIdx, int waveIndex) { return -1; }
	public virtual int checkPoint(int[] points, int npcIdx, int waveIndex) { return -1; }
	public virtual void setNpctoWave(int NpcIdx, int NpcCount) { }
	public virtual void setNpctoWave(int NpcIdx) { }
	public virtual bool chectWaveLimit(int waveID, int newNpcIdx) { return false; }
	public virtual bool checkStartWave(int waveID, int newNpcIdx) { return false; }
	public virtual void checkNpcWeight() { }
	public virtual bool checkModelLimit(int waveID, int newNpcIdx) { return false; }
	public virtual int getModelCount(int waveID) { return 0; }
	public virtual void checkSpecialModelLimit() { }
	public virtual bool checkSpecialNpc(int AIType) { return false; }
	public virtual void setMotorcycletoWave(int NpcIdx, int NpcCount) { }
	public virtual void setMotorcycletoWave(int NpcIdx) { }
	public virtual void setKidnappertoWave(int NpcIdx, int NpcCount) { }
	public virtual void setKidnappertoWave(int NpcIdx) { }
	public virtual void setHostagetoWave(int NpcIdx, int NpcCount) { }
	public virtual void setHostagetoWave(int NpcIdx) { }
	public virtual void setBosstoWave(int NpcIdx) { }
	public virtual int[] resetNpctoWave(int[] NpcArray, int swapIdx, int start) { return NpcArray; }
	public virtual bool checkWaveInterval(bool setHostage) { return false; }
	public virtual void setNextWave() { }
	public virtual void setNextWave(bool setHostage) { }
	public virtual void addUpWaveGameObject(GameObject go) { }
	public virtual int getHostageCount(Array ids, bool setHostage) { return 0; }
	public virtual int getHostageIndex(Array ids, int index, bool setHostage) { return 0; }
	public virtual void prepareGenerateAllNpc() { }
	public virtual GameObject preGenerateNpc(int index, bool setHostage) { return null; }
	public virtual void prepareGenerateHuntingUnlimitedNpc() { }
	public virtual void generateNpcCheck(bool setHostage) { }
	public virtual int generateNpc(bool setHostage, int pointIdx, Array npcData) { return -1; }
	public virtual int generateNpc(bool setHostage, int pointIdx, Array npcData, bool getHPScript) { return -1; }
	public virtual int setNpcAI(GameObject model, Array npcData, int pointIdx, int waveIndex) { return -1; }
	/// <summary>
	/// The shorter killNpc overloads fill the missing flags with false and call the six-argument
	/// one, so overriding that one covers all four.
	/// </summary>
	public virtual void killNpc(GameObject go, bool updateKill, bool isGunShot) { killNpc(go, updateKill, isGunShot, false, false, false); }
	public virtual void killNpc(GameObject go, bool updateKill, bool isGunShot, bool isHeadShot) { killNpc(go, updateKill, isGunShot, isHeadShot, false, false); }
	public virtual void killNpc(GameObject go, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed) { killNpc(go, updateKill, isGunShot, isHeadShot, isFlashed, false); }

	/// <summary>A target down on the training range (no waves there): one more hit counted.</summary>
	public virtual void killNpc(GameObject go, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL)
	{
		// Whatever the flags, each call counts one kill through PlayerInfo and refreshes the
		// labels.
		playerInfo.updateKill();
		updateGUI();
	}
	public virtual void eraseNpc(GameObject go) { }
	public virtual void updateKill(GameObject go, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL) { }
	public virtual void generateItem(GameObject go) { }
	public virtual void generateMoneyItem(GameObject go, int money) { }
	public virtual void generateSafeHouseItem(GameObject go) { }
	public virtual void hitItem(DropItem itemType, GameObject go, int money) { }
	public virtual void hitItem(DropItem itemType, GameObject go, int money, bool is_use, int value1, int value2) { }
	public virtual void hitAllItem() { }
	public virtual void updateHostageSave() { }
	public virtual void updateHostageKill() { }
	public virtual void updateCivilianKill() { }
	public virtual void updateLeft(bool setHostage) { }
}
