/*
 * Checks how a stage is loaded and filled with enemies: the level-select fade into the stage
 * scene, the resources placed for a stage, the hostage and boss waves, and GameControl's wave
 * building, start-wave rule and spawn-point choice. The wave tests put a hand-made row into
 * LevelData.Level_Data through WithRow. WithRow restores the saved row in a finally block, so a
 * failing assertion does not leak the row into later tests. Row builds such rows from a 14-value
 * header plus one 14-value block per enemy type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageWaveTests : EngineTest
{
	[Fact]
	public void LevelSelect_fades_then_loads_the_stage_scene()
	{
		ConstInstance constInstance = Stage.CreateConstInstance();
		ConstInstance.mainLevelSelectIndex = 2;
		var button = Add<GameLevelSelect>();
		button.subLevelIndex = 2;

		// One frame after LoadLevel the sub-level is stored and the fade has begun, but no scene
		// is loaded yet. Later the stage scene arrives and the fade flag clears; the button goes
		// with the old scene while ConstInstance survives.
		button.LoadLevel();
		StandIn.PlayFrame();

		Assert.Equal(2, ConstInstance.subLevelSelectIndex);
		Assert.True(ConstInstance.isFadeLoadingLevel);
		Assert.Equal(string.Empty, Application.loadedLevelName);
		PlayUntil(() => Application.loadedLevelName == "Stage_Dust_Static_002");
		Assert.False(ConstInstance.isFadeLoadingLevel);
		Assert.False(button);
		Assert.True(constInstance);
	}

	[Fact]
	public void Stage_resources_load_the_points_the_camera_and_for_VIP_its_route_and_hostage()
	{
		Stage.CreateConstInstance();
		ConstInstance.mainLevelSelectIndex = 3;
		ConstInstance.subLevelSelectIndex = 7;
		Stage.RegisterPrefabs();

		Add<LevelResourceLoader>();

		// Level 3-7 gets waypoints 100 and 9000, exactly one VIP and a main camera.
		Assert.True(EnemyWayPoint.Find(100));
		Assert.True(EnemyWayPoint.Find(9000));
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(AI_VIP)));
		Assert.True(Camera.main);
		Assert.Equal("Stage_Dust_Move_001", LevelResourceLoader.getLevelName());
		Assert.Equal("Dust", LevelResourceLoader.getLevelMapName());
		Assert.Equal(2.5f, LevelResourceLoader.getStageParameterBoomPosZ(2, 3));
	}

	[Fact]
	public void Hostage_stage_keeps_hostage_waves_and_spawns_the_kidnapper_with_its_captive()
	{
		GameControl gc = StartStage(2, 2);
		var hostages = new HashSet<AI_HOSTAGE>();
		AI_KIDNAPPER_LIFT kidnapper = null;
		AI_HOSTAGE_KIDNAPPED captive = null;

		Assert.True(Program.Play(gc, 20000, () =>
		{
			foreach (AI_HOSTAGE h in UnityEngine.Object.FindObjectsOfType(typeof(AI_HOSTAGE))) hostages.Add(h);
			// The ?? keeps the first kidnapper and captive found, so later frames do not replace
			// them once they are destroyed.
			kidnapper = kidnapper ?? UnityEngine.Object.FindObjectOfType(typeof(AI_KIDNAPPER_LIFT)) as AI_KIDNAPPER_LIFT;
			captive = captive ?? UnityEngine.Object.FindObjectOfType(typeof(AI_HOSTAGE_KIDNAPPED)) as AI_HOSTAGE_KIDNAPPED;
		}));

		// Both hostages stand on kind-2 points. The captive shares its kidnapper's waypoint and is
		// on the Enemy layer.
		Assert.Equal(2, hostages.Count);
		Assert.All(hostages, h => Assert.Equal(2, EnemyWayPoint.Find(h.getWayPointIdx()).pointKind));
		Assert.Equal(kidnapper.getWayPointIdx(), captive.getWayPointIdx());
		Assert.Equal(LayerMask.NameToLayer("Enemy"), captive.gameObject.layer);
		Assert.True(gc.hostageSaveCount >= LevelData.getLevelData()[2]);
		Assert.Equal(GAME_RESULT.LEVEL_CLEAR, gc.gameResult);
	}

	[Fact]
	public void Boss_spawns_in_its_start_wave_and_raises_the_blinking_warning()
	{
		GameControl gc = StartStage(4, 7);
		var colors = new HashSet<string>();

		PlayUntil(() => UnityEngine.Object.FindObjectOfType(typeof(AI_HELICOPTER_BOSS)));
		for (int i = 0; i < 20; i++)
		{
			StandIn.PlayFrame();
			// Colours are compared as strings; seeing both red and white in the warning text over
			// 20 frames shows it blinks.
			colors.Add(gc.gui_gameModeText2[4].color.ToString());
		}

		Assert.Equal("W:1", gc.gui_waveCount.text);
		Assert.True(gc.gui_gameModeText2[4].gameObject.activeSelf);
		Assert.Contains(Color.red.ToString(), colors);
		Assert.Contains(Color.white.ToString(), colors);
	}

	/// <summary>Runs the test on level main-sub (1-0 unless given) with the given row in place of its own.</summary>
	static void WithRow(int[] row, Action test, int main = 1, int sub = 0)
	{
		int[] saved = LevelData.Level_Data[main][sub];
		LevelData.Level_Data[main][sub] = row;
		try { test(); }
		finally { LevelData.Level_Data[main][sub] = saved; }
	}

	/// <summary>A row of the given waves, model limit and weight limit, with shield enemies of the given {count, weight} each.</summary>
	static int[] Row(int waves, int modelLimit, int weightLimit, params int[][] npcs)
	{
		// In the header, index 4 holds the wave count, 5 the model limit, 6 the weight limit and
		// 13 the number of enemy blocks; the rest are fixed. Each block has the count at offset 9
		// and the weight at offset 11.
		var row = new List<int> { 0, 0, 0, 0, waves, modelLimit, weightLimit, 10, 20, 0, 0, 0, 0, npcs.Length };
		foreach (int[] n in npcs) row.AddRange(new[] { (int)MODEL.enemy_shield_01, -1, -1, -1, 0, 0, 0, 5, 100, n[0], 0, n[1], 100, 10 });
		return row.ToArray();
	}

	[Fact]
	public void InitWaves_keeps_each_wave_within_its_weight_and_model_limits()
	{
		// Two waves with a weight limit of 3 and one type of weight 2: only one fits per wave, so
		// 2 of the 4 configured enemies are generated.
		WithRow(Row(2, 5, 3, new[] { 4, 2 }), () =>
		{
			GameControl gc = StartStage(1, 0);
			gc.InitWaves();
			Assert.Equal(2, gc.generateTotalNpcCount);
		});
		StandIn.Reset();
		// Two types of count 2 and weight 1 under a model limit of 1: all 4 are generated, and
		// getModelCount reports 1 for indices 0 and 1.
		WithRow(Row(2, 1, 10, new[] { 2, 1 }, new[] { 2, 1 }), () =>
		{
			GameControl gc = StartStage(1, 0);
			gc.InitWaves();
			Assert.Equal(4, gc.generateTotalNpcCount);
			Assert.Equal(1, gc.getModelCount(0));
			Assert.Equal(1, gc.getModelCount(1));
		});
	}

	[Fact]
	public void A_hunting_wave_takes_a_type_without_a_count_limit_freely_and_a_limited_type_up_to_its_limit()
	{
		// One hunting wave of 3 summons from shield enemies (2, no limit) and quadcopters (2, limit 1).
		int[] row = { (int)GameMode.Hunting, 0, 3, 3, 1, 5, 10, 10, 20, 30, 0, 0, 0, 2,
			(int)MODEL.enemy_shield_01, -1, -1, -1, 0, 0, 0, 5, 100, 2, 0, 1, 100, 10,
			(int)MODEL.quadcopter_01, -1, -1, -1, 2, 1, 0, 5, 50, 2, 1, 1, 100, 10,
			(int)WAVE_PRESSURE_TYPE.NORMAL, 10, 0, 20, 3, 2, 0, 1 };
		WithRow(row, () =>
		{
			GameControl gc = StartStage(0, 1);
			gc.InitWaves();
			// The built waves sit in a private Hashtable keyed by wave index, read here by
			// reflection. Wave 0 holds three ids, exactly one of them 1, so the other two come
			// from the uncapped type.
			var waves = (System.Collections.Hashtable)typeof(GameControl).GetField("current_level_waves_id", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(gc);
			var wave = ((UnityScript.Lang.Array)waves[0]).Cast<object>().Select(Convert.ToInt32).ToList();
			Assert.Equal(3, wave.Count);
			Assert.Equal(1, wave.Count(id => id == 1));
		}, 0, 1);
	}

	[Fact]
	public void Start_wave_holds_every_type_and_keeps_killers_off_the_last_wave()
	{
		int[][] profiles = LevelData.NPC_PROFILE;
		// Appends a profile whose AI is KILLER and points the second type's block (index 14 + 14 +
		// 4) at it; index 14 + 6 changes the first type's block.
		LevelData.NPC_PROFILE = profiles.Concat(new[] { new[] { 0, (int)AI.KILLER, 0, 0, 0, 0, 0, 0 } }).ToArray();
		int[] row = Row(3, 5, 10, new[] { 2, 1 }, new[] { 1, 1 });
		row[14 + 14 + 4] = profiles.Length;
		row[14 + 6] = 1;
		try
		{
			WithRow(row, () =>
			{
				GameControl gc = StartStage(1, 0);
				// Reading the first argument as the wave, with three waves index 2 is the last.
				// The killer type passes for wave 1 but not 2, while the first type fails for 0
				// and passes for 2.
				Assert.False(gc.checkStartWave(0, 0));
				Assert.True(gc.checkStartWave(2, 0));
				Assert.True(gc.checkStartWave(1, 1));
				Assert.False(gc.checkStartWave(2, 1));
			});
		}
		finally { LevelData.NPC_PROFILE = profiles; }
	}

	[Fact]
	public void No_free_spawn_point_gives_minus_two_and_a_kind_without_points_minus_one()
	{
		GameControl gc = StartStage(1, 0);
		EnemyWayPoint.RebuildWaypointList();
		// A fresh WayPointCheck table marks no point as taken, so four calls get the four points
		// 100 to 400 in some order.
		gc.WayPointCheck = new System.Collections.Hashtable();

		var points = Enumerable.Range(0, 4).Select(_ => gc.setNpcPoint(0, 0)).ToList();

		Assert.Equal(new[] { 100, 200, 300, 400 }, points.OrderBy(p => p));
		// A fifth call finds them all taken and returns -2. Emptying entry 0 of NpcIDHashtable
		// makes it return -1.
		Assert.Equal(-2, gc.setNpcPoint(0, 0));
		EnemyWayPoint.NpcIDHashtable[0] = new UnityScript.Lang.Array();
		Assert.Equal(-1, gc.setNpcPoint(0, 0));
	}
}
