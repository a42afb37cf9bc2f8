/*
 * Exercises the shooting-range training. It covers RangeTarget and MoveRangeTarget placing targets
 * on dummy transforms, the training control keeping each target kind up and replacing hit ones,
 * its pause menu and exit, and the training resource loader. Dummies builds rows of dummy
 * transforms, RangeScene builds the 0-0 range scene, and PauseMenu wires a pause handler to a
 * given control with its own option handler.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrainingTests : EngineTest
{
	static Transform[] Dummies(int count)
	{
		// Dummy i sits at x = 2i, y 1, z 5, turned 90 degrees about y, so each has a distinct x
		// and a rotation that targets can be checked against.
		return Enumerable.Range(0, count).Select(i =>
		{
			var t = new GameObject("Dummy" + i).transform;
			t.position = new Vector3(i * 2, 1, 5);
			t.localRotation = Quaternion.Euler(0, 90, 0);
			return t;
		}).ToArray();
	}

	[Fact]
	public void A_range_takes_a_target_on_each_free_dummy_and_refuses_one_more()
	{
		var range = Add<RangeTarget>("Range");
		range.allDummy = Dummies(4);
		StandIn.PlayFrame();
		// Targets are refused until gameStart, even after setRangeData.
		range.setRangeData();
		Assert.False(range.canAddObjet());
		range.gameStart();
		Assert.True(range.canAddObjet());

		var targets = Enumerable.Range(0, 4).Select(i => new GameObject("Target")).ToList();
		// Four dummies take four targets and a fifth is refused. Each target is renamed
		// RangeTarget0 to 3, moved to a dummy's x, left unparented and not given the dummy's
		// 90-degree turn.
		Assert.All(targets, t => Assert.True(range.setDummyObj(t)));
		Assert.False(range.setDummyObj(new GameObject("Fifth")));

		Assert.Equal(Enumerable.Range(0, 4).Select(i => "RangeTarget" + i), targets.Select(t => t.name));
		Assert.Equal(range.allDummy.Select(d => d.position.x).OrderBy(x => x), targets.Select(t => t.transform.position.x).OrderBy(x => x));
		Assert.All(targets, t => Assert.Null(t.transform.parent));
		Assert.All(targets, t => Near(Vector3.zero, t.transform.localEulerAngles));
		// subObjNumber lowers the target count from 4 to 3.
		range.subObjNumber();
		Assert.Equal(3, range.getObjNumber());
	}

	[Fact]
	public void Moving_targets_leave_a_cooled_slot_at_its_side_and_travel_that_way()
	{
		var range = Add<MoveRangeTarget>("MoveRange");
		range.allDummy = Dummies(12);
		StandIn.PlayFrame();
		var movers = Enumerable.Range(0, 6).Select(i => Add<MoveTargetAI>("Mover")).ToList();

		// Twelve dummies hold six movers, one per pair of neighbours (dummy index / 2 takes each
		// value 0 to 5 once), and a seventh is refused.
		Assert.All(movers, m => Assert.True(range.setDummyObj(m.gameObject)));
		Assert.False(range.setDummyObj(Add<MoveTargetAI>("Kept").gameObject));
		var dummies = movers.Select(m => System.Array.FindIndex(range.allDummy, d => d.position == m.transform.position)).ToList();
		var start = movers.Select(m => m.transform.position.x).ToList();
		StandIn.PlayFrame();

		Assert.Equal(Enumerable.Range(0, 6), dummies.Select(d => d / 2).OrderBy(d => d));
		Assert.Equal(3, movers.Count(m => m.moveDirection == MoveDirection.Right));
		// Right-moving targets start on the even dummy of their pair and left-moving ones on the
		// odd one. After one 1/30 s frame at 10 units per second, a Right mover's x has fallen by
		// 1/3 and a Left mover's has risen by 1/3.
		for (int i = 0; i < movers.Count; i++)
		{
			bool right = movers[i].moveDirection == MoveDirection.Right;
			Assert.Equal(right ? 0 : 1, dummies[i] % 2);
			Assert.Equal(right ? -10f / 30 : 10f / 30, movers[i].transform.position.x - start[i], 3);
		}
		// Thirty frames later the range accepts a new mover again.
		Frames(30);
		Assert.True(range.setDummyObj(Add<MoveTargetAI>("Again").gameObject));
	}

	/// <summary>Level 0-0 selected and its range scene built, as the start builds it.</summary>
	static TrainingGameControl RangeScene()
	{
		Stage.CreateConstInstance();
		Stage.SelectLevel(0, 0);
		return Training.Build();
	}

	[Fact]
	public void The_range_control_keeps_each_kinds_targets_up_as_the_training_row_says_and_a_hit_target_scores_is_taken_off_and_replaced()
	{
		TrainingGameControl gc = RangeScene();
		// Tagging each training prefab with its own name lets up() count live instances of each
		// kind by tag.
		foreach (string prefab in LevelData.Training_Target_Prefab) ((GameObject)Resources.Load(LevelData.Training_Target_Path + prefab)).tag = prefab;
		RangeTarget[] ranges = gc.rangeObjects.rangeTargets;
		System.Func<int[]> up = () => LevelData.Training_Target_Prefab.Select(p => Object.FindObjectsOfType(typeof(GameObject)).Count(t => ((GameObject)t).tag == p)).ToArray();
		Frames(5);
		// The row keeps 2, 2, 2, 2 and 4 targets of the five kinds up, spread over the three
		// ranges as 4, 2 and 6.
		Assert.Equal(new[] { 2, 2, 2, 2, 4 }, up());
		Assert.Equal(new[] { 4, 2, 6 }, ranges.Select(r => r.getObjNumber()));

		GameObject body = ranges[0].dummyObj.First(d => d && d.tag == "target_body_1");
		ModelHP hp = body.GetComponent<ModelHP>();
		// Damage equal to the body's whole HP drops its range to 3 at once. One frame later the
		// body is destroyed, the kill counts 1 with score 100, and a replacement restores the
		// counts.
		hp.applyDamage(hp.getHP(), false, HurtKind.Gun, 100f, 0f, body.transform.position, true);
		Assert.Equal(3, ranges[0].getObjNumber());
		StandIn.PlayFrame();
		Assert.False(body);
		Assert.Equal(1, gc.playerInfo.killCount);
		Assert.Equal(100, gc.playerInfo.killScore);
		Assert.Equal(new[] { 2, 2, 2, 2, 4 }, up());

		JarTargetAI barrel = ranges[2].dummyObj.First(d => d && d.tag == "target_barrel").GetComponent<JarTargetAI>();
		JarTargetAI bottle = ranges[2].dummyObj.First(d => d && d.tag == "target_bottle").GetComponent<JarTargetAI>();
		// Knocking the barrel off its table and tipping the bottle 60 degrees removes both within
		// 64 frames. Between them they add two kills and 100 score, and both are replaced.
		barrel.setExitTable(true);
		bottle.transform.localEulerAngles += new Vector3(60, 0, 0);
		Frames(64);
		Assert.False(barrel);
		Assert.False(bottle);
		Assert.Equal(3, gc.playerInfo.killCount);
		Assert.Equal(200, gc.playerInfo.killScore);
		Assert.Equal(new[] { 2, 2, 2, 2, 4 }, up());
	}

	[Fact]
	public void The_range_pauses_on_the_back_key_resumes_from_its_menu_and_its_exit_leaves_time_running()
	{
		TrainingGameControl gc = RangeScene();
		Frames(3);
		StandIn.PressKey(KeyCode.Escape);
		StandIn.PlayFrame();
		Assert.True(gc.isPaused());
		Assert.True(gc.pauseMenu.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		// While paused, the moving target's x does not change over 5 frames.
		var mover = (MoveTargetAI)Object.FindObjectOfType(typeof(MoveTargetAI));
		float x = mover.transform.position.x;
		Frames(5);
		Assert.Equal(x, mover.transform.position.x);

		var pause = gc.pauseMenu.GetComponent<TrainingGamePauseHandler>();
		// Resuming from the menu unpauses one frame later, and the target moves again on the frame
		// after.
		pause.showPauseMenu(false);
		StandIn.PlayFrame();
		Assert.False(gc.isPaused());
		Assert.Equal(1f, Time.timeScale);
		StandIn.PlayFrame();
		Assert.NotEqual(x, mover.transform.position.x);

		StandIn.PressKey(KeyCode.Escape);
		StandIn.PlayFrame();
		// Exiting from the pause menu loads level select with time scale back at 1.
		pause.OnButtonExit(null);
		PlayUntil(() => Application.loadedLevelName == "GameLevelSelect");
		Assert.Equal(1f, Time.timeScale);
	}

	static TrainingGamePauseHandler PauseMenu(GameControlBase gc)
	{
		var pause = Add<TrainingGamePauseHandler>("Pause");
		pause.gameControl = gc;
		pause.optionHandler = Add<OptionHandler>("Options");
		return pause;
	}

	[Fact]
	public void The_training_pause_menu_opens_the_small_options_page_and_exits_to_where_training_came_from()
	{
		GameControl gc = StartStage(1, 0);
		PlayUntil(() => gc.gameStatus == GameControlBase.GAME_STATUS_RUN);
		TrainingGamePauseHandler pause = PauseMenu(gc);
		gc.showPauseMenu(true);

		// The options button records lastSound 0, sets isDelayPause and opens the small first
		// options page.
		pause.OnButtonOption(null);
		Assert.Equal(0, ConstInstance.lastSound);
		Assert.True(gc.isDelayPause);
		Assert.Equal(OptionMode.SmallGamePage1, pause.optionHandler.displayMode);
		Assert.True(pause.optionHandler.isShow);

		// With openTrainingfromStore set, exit quits, hides the pause menu, sets lastSound 1 and
		// goes to the gun shop; the flag is cleared afterwards.
		ConstInstance.openTrainingfromStore = true;
		gc.showPauseMenu(true);
		pause.OnButtonExit(null);
		Assert.True(pause.isQuit);
		Assert.False(gc.pauseMenu.activeSelf);
		Assert.Equal(1, ConstInstance.lastSound);
		PlayUntil(() => Application.loadedLevelName == "GunShop");
		ConstInstance.openTrainingfromStore = false;
	}

	[Fact]
	public void The_exit_is_ignored_while_a_level_loads()
	{
		Stage.CreateConstInstance();
		GameControlBase gc = Add<GameControlBase>("TrainingControl");
		TrainingGamePauseHandler pause = PauseMenu(gc);
		// A fade to MainMenu is already running, so exit does not quit and the pending level stays
		// MainMenu, though lastSound is still set to 1.
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("MainMenu", true);

		pause.OnButtonExit(null);

		Assert.False(pause.isQuit);
		Assert.Equal("MainMenu", ConstInstance.instance.levelLoadFade.levelName);
		Assert.Equal(1, ConstInstance.lastSound);
	}

	[Fact]
	public void The_training_loader_instantiates_the_training_camera()
	{
		GameObject camera = StandIn.Prefab("CameraPrefabs_Trainning");
		camera.AddComponent(typeof(Camera));
		// The camera prefab is registered at the path the loader loads, and exactly one Camera
		// exists afterwards.
		StandIn.RegisterResource("Prefab/Scenes/GameLevel/CameraPrefabs_Trainning", camera);

		Add<TrainingLevelResourceLoader>();

		Assert.Single(Object.FindObjectsOfType(typeof(Camera)));
	}
}
