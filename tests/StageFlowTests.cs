/*
 * Drives whole stages through the engine and checks how each game mode ends. It covers the
 * campaign flow from the loading screens to the result, the hostage, assault, boss, VIP and hunt
 * win and loss rules, the revive ask and its timeout, pausing, and the teaching steps of a fresh
 * install. Most tests start from Running, then force one end condition by writing a field and play
 * a single frame so the stage's check sees it. Tests that start a second stage call StandIn.Reset
 * first. Tests that flip static ConstInstance flags set them back before finishing.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageFlowTests : EngineTest
{
	/// <summary>
	/// Starts level main-sub and returns it once gameStatus has reached the run status, so callers
	/// skip the loading, tips and help screens.
	/// </summary>
	static GameControl Running(int main, int sub)
	{
		GameControl gc = StartStage(main, sub);
		PlayUntil(() => gc.gameStatus == GameControlBase.GAME_STATUS_RUN);
		return gc;
	}

	[Fact]
	public void A_campaign_stage_goes_from_loading_through_tips_help_and_stage_word_then_spawns_its_waves_as_its_row_says_to_the_result()
	{
		GameControl gc = StartStage(1, 0);
		GameHelpHandler help = gc.helpHandler;
		int[] row = LevelData.getLevelData();
		var spawnWave = new Dictionary<AI_Base, int>();

		// Each wait here passes touchHelp: false, so the only touch in this intro sequence is the
		// explicit StandIn.Touch below.
		PlayUntil(() => gc.gameStatus == GameControlBase.GAME_STATUS_SHOW_MISSION_TIPS, touchHelp: false);
		Assert.True(gc.missionTipsHandler.tipsPanel.activeSelf);
		PlayUntil(() => help.isShow, touchHelp: false);
		Assert.Equal(0, ConstInstance.helpShowCount);
		// Thirty frames later the help panel is active and the mission tips have closed, so the
		// two screens are shown one after the other.
		Frames(30);
		Assert.True(help.gameHelpPanel.activeSelf);
		Assert.False(gc.missionTipsHandler.isShow);
		StandIn.Touch();
		PlayUntil(() => gc.gameStatus == GameControlBase.GAME_STATUS_INIT, touchHelp: false);
		// A destroyed Unity object tests false, so this proves the touch removed the help handler;
		// the stage-level banner then exists through INIT and is gone by RUN.
		Assert.False(help);
		Assert.True(gc.myShowStageLevelObject);
		PlayUntil(() => gc.gameStatus == GameControlBase.GAME_STATUS_RUN);
		Assert.False(gc.myShowStageLevelObject);
		Assert.True(Time.frameCount > 50);

		// The per-frame callback records, for each AI seen for the first time, the wave number in
		// the label; Substring(2) drops the two-character prefix of a label such as "W:1".
		Assert.True(Program.Play(gc, 20000, () =>
		{
			foreach (AI_Base ai in UnityEngine.Object.FindObjectsOfType(typeof(AI_Base)))
				if (!spawnWave.ContainsKey(ai)) spawnWave[ai] = int.Parse(gc.gui_waveCount.text.Substring(2));
		}));
		// Each NPC type of the row must spawn exactly its configured count, on a waypoint of its
		// configured kind, and only under a wave label greater than its configured wave start.
		for (int npc = 0; npc < row[13]; npc++)
			Assert.Equal(LevelData.getNpcCount(row, npc), spawnWave.Keys.Count(ai => ai.NpcID == npc));
		foreach (AI_Base ai in spawnWave.Keys)
		{
			Assert.Equal(LevelData.getNpcPointKind(row, ai.NpcID), EnemyWayPoint.Find(ai.getWayPointIdx()).pointKind);
			Assert.True(spawnWave[ai] > LevelData.getNpcWaveStart(row, ai.NpcID));
		}
		// The highest wave label seen equals row[4], so every configured wave was reached before
		// the clear.
		Assert.Equal(row[4], spawnWave.Values.Max());
		Assert.Equal(GAME_RESULT.LEVEL_CLEAR, gc.gameResult);
		Assert.True(gc.gameResultHandler.resultPanel.activeSelf);
		// On a clear the kill money becomes the saved coins, the first result entry is the kill
		// count, and a record for campaign 1-0 is stored.
		Assert.Equal(gc.playerInfo.killMoney, ConstInstance.playerCoin);
		Assert.Equal(gc.playerInfo.killCount, gc.gameResultHandler.results[0]);
		Assert.True(ConstInstance.CampaignLevelData[1][0] > 0);
		Assert.True(gc.isPaused());

		// Leaving from the result returns to level select with time scale back at 1, even though
		// the result screen had the game paused.
		gc.gameResultHandler.OnButtonExit(null);
		PlayUntil(() => Application.loadedLevelName == "GameLevelSelect");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Hostage_stage_fails_on_the_kill_limit_and_clears_on_the_save_target()
	{
		// Reaching the kill limit row[3] fails the stage and enters slow motion rather than going
		// straight to game over.
		GameControl gc = Running(2, 2);
		int[] row = LevelData.getLevelData();
		gc.hostageKillCount = row[3];
		StandIn.PlayFrame();
		Assert.Equal(GAME_RESULT.LEVEL_FAIL, gc.gameResult);
		Assert.Equal(GameControlBase.GAME_STATUS_SLOWMOTION, gc.gameStatus);

		// With both the save target row[2] and the kill limit reached in the same frame, the save
		// wins: a clear and the game-over status.
		StandIn.Reset();
		gc = Running(2, 2);
		gc.hostageSaveCount = row[2];
		gc.hostageKillCount = row[3];
		StandIn.PlayFrame();
		Assert.Equal(GAME_RESULT.LEVEL_CLEAR, gc.gameResult);
		Assert.Equal(GameControlBase.GAME_STATUS_GAMEOVER, gc.gameStatus);
	}

	[Fact]
	public void Assault_clears_when_its_time_runs_out_and_the_result_follows_after_its_real_time_delay()
	{
		GameControl gc = Running(1, 5);
		// The timer starts at row[1] seconds; 0.01 s left ends it on the next frame, and in
		// assault mode running out of time counts as a clear.
		Assert.Equal(LevelData.getLevelData()[1], gc.timeLeft, 0);
		gc.timeLeft = 0.01f;
		StandIn.PlayFrame();
		Assert.Equal(GAME_RESULT.LEVEL_CLEAR, gc.gameResult);
		Assert.Equal(GameControlBase.GAME_STATUS_GAMEOVER, gc.gameStatus);
		// Game time runs at a quarter speed here, yet the elapsed realtimeSinceStartup lands
		// within 0.1 s above gameOverTimePeriod, so the result delay runs on real time.
		float over = Time.realtimeSinceStartup;
		Time.timeScale = 0.25f;

		PlayUntil(() => gc.gameStatus == GameControlBase.GAME_STATUS_RESULT);

		Assert.InRange(Time.realtimeSinceStartup - over, gc.gameOverTimePeriod, gc.gameOverTimePeriod + 0.1f);
	}

	[Fact]
	public void Boss_stage_clears_when_the_boss_dies_and_fails_on_time_out()
	{
		GameControl gc = Running(4, 7);
		AI_HELICOPTER_BOSS boss = null;
		// The wait needs both the boss and its hpScript before it shoots.
		PlayUntil(() => (boss = UnityEngine.Object.FindObjectOfType(typeof(AI_HELICOPTER_BOSS)) as AI_HELICOPTER_BOSS) && boss.hpScript);
		Shoot(boss);
		StandIn.PlayFrame();
		Assert.Equal(GAME_RESULT.LEVEL_CLEAR, gc.gameResult);

		StandIn.Reset();
		gc = Running(4, 7);
		// Zero time left on the boss stage fails it, the opposite of the assault rule.
		gc.timeLeft = 0f;
		StandIn.PlayFrame();
		Assert.Equal(GAME_RESULT.LEVEL_FAIL, gc.gameResult);
	}

	[Fact]
	public void VIP_stage_starts_with_the_VIP_and_fails_when_its_HP_is_gone()
	{
		GameControl gc = Running(3, 7);
		Assert.True(gc.ai_VIP);
		// Setting the VIP's HP to 0 directly is enough for the next frame's check to fail the
		// stage.
		gc.ai_VIP.hpScript.hp = 0;
		StandIn.PlayFrame();
		Assert.Equal(GAME_RESULT.LEVEL_FAIL, gc.gameResult);
	}

	[Fact]
	public void The_VIP_starts_at_its_route_and_the_stage_clears_at_its_end()
	{
		GameControl gc = Running(3, 7);
		// Left alone, the VIP goes from x = -6 to x = 6 at z = 10, and arriving there ends the
		// stage as a clear.
		Near(new Vector3(-6, 0, 10), gc.ai_VIP.transform.position);
		PlayUntil(() => gc.gameStatus != GameControlBase.GAME_STATUS_RUN, 20000);
		Assert.Equal(GAME_RESULT.LEVEL_CLEAR, gc.gameResult);
		Near(new Vector3(6, 0, 10), gc.ai_VIP.transform.position);
	}

	[Fact]
	public void A_hunt_ends_when_the_missed_prey_reach_the_limit()
	{
		GameControl gc = Running(0, 1);
		// No shots are fired, so the hunt fails with zero kills.
		PlayUntil(() => gc.gameStatus != GameControlBase.GAME_STATUS_RUN, 20000);
		Assert.Equal(GAME_RESULT.LEVEL_FAIL, gc.gameResult);
		Assert.Equal(0, gc.playerInfo.killCount);
	}

	/// <summary>Level 1-0 running, its player shot down to the revive ask.</summary>
	static GameControl AskingRevive()
	{
		GameControl gc = Running(1, 0);
		// Lowers HP by MAX_HP - 1, leaving 1 from a full bar; per the assertion, the applyDamage
		// call that follows then brings the game to the revive ask.
		gc.playerInfo.updateHP(-PlayerInfo.MAX_HP + 1);
		AI_Base enemy = null;
		PlayUntil(() => enemy = UnityEngine.Object.FindObjectOfType(typeof(AI_Base)) as AI_Base);
		enemy.applyDamage(5f);
		Assert.Equal(REVIVE_STATE.REVIVE_ASK, gc.reviveState);
		return gc;
	}

	[Fact]
	public void An_unanswered_revive_ask_times_out_into_the_failed_result()
	{
		GameControl gc = AskingRevive();
		// The ask pauses the game first; with no answer it later times out into the result.
		PlayUntil(() => gc.isPaused());

		PlayUntil(() => gc.gameStatus == GameControlBase.GAME_STATUS_RESULT);

		// A timeout sets REVIVE_FAIL and LEVEL_FAIL. It comes only after the real-time deadline
		// askReviveTimeCnt and stores no record for 1-0.
		Assert.Equal(REVIVE_STATE.REVIVE_FAIL, gc.reviveState);
		Assert.Equal(GAME_RESULT.LEVEL_FAIL, gc.gameResult);
		Assert.True(Time.realtimeSinceStartup >= gc.askReviveTimeCnt);
		Assert.Equal(0, ConstInstance.CampaignLevelData[1][0]);
	}

	[Fact]
	public void With_the_purchase_path_on_the_revive_ask_waits()
	{
		// With the purchase flag on, the ask does not time out: after askReviveTime plus one
		// second of frames at 30 per second it is still asking, in slow motion. The finally clears
		// the static flag for later tests.
		ConstInstance.useVELNENO_IAP = true;
		try
		{
			GameControl gc = Running(1, 0);
			gc.gameResult = GAME_RESULT.LEVEL_FAIL;
			gc.doGameOver();
			Frames(30 * ((int)gc.askReviveTime + 1));
			Assert.Equal(REVIVE_STATE.REVIVE_ASK, gc.reviveState);
			Assert.Equal(GameControlBase.GAME_STATUS_SLOWMOTION, gc.gameStatus);
		}
		finally { ConstInstance.useVELNENO_IAP = false; }
	}

	[Fact]
	public void A_skipped_revive_goes_to_the_gun_shop_upgrade_tab()
	{
		GameControl gc = Running(1, 0);
		// Marking the revive skipped before doGameOver goes straight to the gun shop's first
		// upgrade tab, with time scale 1.
		gc.reviveState = REVIVE_STATE.REVIVE_SKIP;
		gc.gameResult = GAME_RESULT.LEVEL_FAIL;
		gc.doGameOver();

		PlayUntil(() => Application.loadedLevelName == "GunShop");

		Assert.True(ConstInstance.openUpgradingPage);
		Assert.Equal(0, ConstInstance.GunShopUpgradeTabIndex);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void The_back_key_pauses_the_stage_and_resuming_waits_one_frame()
	{
		GameControl gc = Running(1, 0);
		// Escape takes effect on the next frame: pause menu shown, input paused, time scale 0.
		StandIn.PressKey(KeyCode.Escape);
		StandIn.PlayFrame();
		Assert.True(gc.pauseMenu.activeSelf);
		Assert.True(gc.isPaused());
		Assert.True(gc.inputControl.isPause);
		Assert.Equal(0f, Time.timeScale);

		// Hiding the menu does not unpause at once; isPaused stays true until one more frame has
		// played.
		gc.showPauseMenu(false);
		Assert.True(gc.isPaused());
		StandIn.PlayFrame();
		Assert.False(gc.isPaused());
		Assert.False(gc.pauseMenu.activeSelf);
		Assert.Equal(GameControlBase.GAME_STATUS_RUN, gc.gameStatus);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void A_skipped_revive_opens_the_gun_shops_upgrade_tab()
	{
		GameControl gc = AskingRevive();

		// The skip button on a live ask also sets openStorefromGame, besides the upgrade page.
		gc.OnButtonReviveSkip(null);

		PlayUntil(() => Application.loadedLevelName == "GunShop");
		Assert.True(ConstInstance.openStorefromGame && ConstInstance.openUpgradingPage);
		Assert.Equal(0, ConstInstance.GunShopUpgradeTabIndex);
	}

	[Fact]
	public void A_new_installs_teaching_moves_on_with_each_cleared_teaching_stage_and_stays_over_after_a_restart()
	{
		// Each pass checks hasTeaching is still 0, then clears teaching stage 1-sub while
		// collecting every teach text shown; stage 1-2 must show two pages.
		for (int sub = 0; sub < 3; sub++)
		{
			Assert.Equal(0, ConstInstance.hasTeaching);
			StandIn.Reset();
			GameControl stage = StartStage(1, sub);
			var pages = new HashSet<string>();
			Assert.True(Program.Play(stage, 20000, () => { if (stage.gameTeachHandler.isShow) pages.Add(stage.gameTeachHandler.teachText.text); }));
			Assert.Contains("Teach " + sub + "-0", pages);
			if (sub == 2) Assert.Contains("Teach 2-1", pages);
		}
		Assert.Equal(1, ConstInstance.hasTeaching);
		// Zeroing the in-memory values and calling readFile brings hasTeaching back to 1, so the
		// finished state was saved.
		ConstInstance.hasTeaching = ConstInstance.teachingSubLevel = 0;
		ConstInstance.readFile();
		Assert.Equal(1, ConstInstance.hasTeaching);
	}

	[Fact]
	public void Teaching_shows_its_steps_in_wave_one_each_until_a_touch()
	{
		GameControl gc = Running(1, 0);
		// The first teach step pauses the game; one touch and one frame move it to step 1.
		PlayUntil(() => gc.gameTeachHandler.isShow);
		Assert.Equal(0, gc.gameTeachHandler.getTeachStep());
		Assert.True(gc.isPaused());

		StandIn.Touch();
		StandIn.PlayFrame();

		Assert.Equal(1, gc.gameTeachHandler.getTeachStep());
		Assert.Equal("Teach 0-1", gc.gameTeachHandler.teachText.text);
	}
}
