using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The training range (level 0-0). Build does what the engine and the range scene would: the
/// training camera, blank target prefabs (body targets with their HP, the moving one with its
/// mover, barrels and bottles as jars), the range objects with their dummies, the pause menu and
/// the range's control. Play shoots each target half a second after it appears (a jar is knocked
/// off its table), prints the hits and the score, pauses and resumes with the back key and the
/// menu, and leaves through the pause menu's exit. No game rule is here.
/// </summary>
public static class Training
{
	public const float ShootAfter = 0.5f;

	public static TrainingGameControl Build()
	{
		GameObject camera = StandIn.Prefab("CameraPrefabs_Trainning");
		camera.AddComponent(typeof(Camera));
		StandIn.RegisterResource("Prefab/" + ConstInstance.GetResourceName("Scenes/GameLevel/CameraPrefabs_Trainning"), camera);
		for (int kind = 0; kind < LevelData.Training_Target_Prefab.Length; kind++)
		{
			GameObject prefab = StandIn.Prefab(LevelData.Training_Target_Prefab[kind]);
			prefab.AddComponent(kind < 3 ? typeof(ModelHP) : typeof(JarTargetAI));
			if (kind == 2) prefab.AddComponent(typeof(MoveTargetAI));
			StandIn.RegisterResource(LevelData.Training_Target_Path + LevelData.Training_Target_Prefab[kind], prefab);
		}
		new GameObject("TrainingLevelResourceLoader").AddComponent(typeof(TrainingLevelResourceLoader));
		new GameObject("Input").AddComponent(typeof(InputControl));
		var ranges = (RangeObjects)new GameObject("RangeObjects").AddComponent(typeof(RangeObjects));
		ranges.rangeTargets = new[] { Range(typeof(RangeTarget), 4, 10), Range(typeof(MoveRangeTarget), 12, 15), Range(typeof(RangeTarget), 6, 5) };

		var gc = (TrainingGameControl)new GameObject("TrainingControl").AddComponent(typeof(TrainingGameControl));
		gc.pauseMenu = new GameObject("PauseMenu");
		var pause = (TrainingGamePauseHandler)gc.pauseMenu.AddComponent(typeof(TrainingGamePauseHandler));
		pause.gameControl = gc;
		pause.optionHandler = (OptionHandler)new GameObject("Options").AddComponent(typeof(OptionHandler));
		gc.pauseMenu.SetActive(false);
		return gc;
	}

	/// <summary>A range with its dummies in a row at depth z.</summary>
	static RangeTarget Range(Type type, int dummies, float z)
	{
		var range = (RangeTarget)new GameObject(type.Name).AddComponent(type);
		range.allDummy = Enumerable.Range(0, dummies).Select(i =>
		{
			Transform dummy = new GameObject("Dummy" + i).transform;
			dummy.parent = range.transform;
			dummy.position = new Vector3(i * 2 - dummies, 1, z);
			return dummy;
		}).ToArray();
		return range;
	}

	/// <summary>Plays until shots targets are hit, pauses and resumes, then exits; true once the level select is loaded.</summary>
	public static bool Play(TrainingGameControl gc, int shots)
	{
		var seen = new Dictionary<Component, float>();
		int hits = 0;
		for (int frame = 0; frame < 30 * 120 && gc.playerInfo.killCount < shots; frame++)
		{
			StandIn.PlayFrame();
			foreach (Component target in UnityEngine.Object.FindObjectsOfType(typeof(ModelHP)).Concat(UnityEngine.Object.FindObjectsOfType(typeof(JarTargetAI))))
			{
				if (!seen.ContainsKey(target))
				{
					seen[target] = Time.time;
					Console.WriteLine("  placed " + target.name + " at " + target.transform.position);
				}
				else if (seen[target] >= 0 && Time.time - seen[target] >= ShootAfter)
				{
					seen[target] = -1;
					if (target is ModelHP hp) hp.applyDamage(hp.getHP(), false, HurtKind.Gun, 100f, 0f, target.transform.position, true);
					else ((JarTargetAI)target).setExitTable(true);
				}
			}
			if (gc.playerInfo.killCount != hits)
			{
				hits = gc.playerInfo.killCount;
				Console.WriteLine("hits " + hits + ", score " + gc.playerInfo.killScore);
			}
		}
		StandIn.PressKey(KeyCode.Escape);
		StandIn.PlayFrame();
		Console.WriteLine("Back key: paused " + gc.isPaused() + ", time scale " + Time.timeScale);
		var pause = gc.pauseMenu.GetComponent<TrainingGamePauseHandler>();
		pause.showPauseMenu(false);
		StandIn.PlayFrame();
		Console.WriteLine("Resumed: paused " + gc.isPaused() + ", time scale " + Time.timeScale);
		StandIn.PressKey(KeyCode.Escape);
		StandIn.PlayFrame();
		pause.OnButtonExit(null);
		for (int frame = 0; frame < 100 && Application.loadedLevelName != "GameLevelSelect"; frame++) StandIn.PlayFrame();
		Console.WriteLine("Exit: " + Application.loadedLevelName + ", hits " + gc.playerInfo.killCount + ", score " + gc.playerInfo.killScore + ", time scale " + Time.timeScale);
		return Application.loadedLevelName == "GameLevelSelect";
	}
}
