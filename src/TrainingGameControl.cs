using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Paladin.Util;

/// <summary>
/// The training range's control (level 0-0): it sets up and starts each range of RangeObjects,
/// places the targets of the level's training row into their ranges' free dummies, scores a hit
/// target, takes it off and frees its slot, pauses and resumes the ranges with the game, and opens
/// the pause menu on the back key. Nothing ends a range: it runs until the player leaves.
/// </summary>
public class TrainingGameControl : GameControlBase
{
	public RangeObjects rangeObjects;
	int[] trainingRow;
	/// <summary>The row's target blocks: body targets 1-3, barrels, bottles.</summary>
	int[] blocks;
	readonly Dictionary<GameObject, int> targets = new Dictionary<GameObject, int>();

	public override void Awake()
	{
		ConstInstance.gameControl = this;
		if (!inputControl) inputControl = FindObjectOfType(typeof(InputControl)) as InputControl;
		if (!rangeObjects) rangeObjects = FindObjectOfType(typeof(RangeObjects)) as RangeObjects;
		trainingRow = LevelData.getLevelData();
		blocks = new int[]
		{
			LevelData.getTrainingBodyTarget1DataStart(trainingRow), LevelData.getTrainingBodyTarget2DataStart(trainingRow),
			LevelData.getTrainingBodyTarget3DataStart(trainingRow), LevelData.getTrainingBarrelDataStart(trainingRow),
			LevelData.getTrainingBottleDataStart(trainingRow)
		};
	}

	/// <summary>
	/// Starts the ranges on the first frame; then, while a range can add objects, each target kind
	/// places one more target while fewer of its own targets are up than its number at once.
	/// </summary>
	public override void Update()
	{
		if (!isPause && Utility.onExit_check()) showPauseMenu(true);
		if (isDelayPause)
		{
			isDelayPause = false;
			setPause(false);
			return;
		}
		if (gameStatus == GAME_STATUS_LOAD)
		{
			foreach (RangeTarget range in rangeObjects.rangeTargets)
			{
				range.setRangeData();
				range.gameStart();
			}
			gameStatus = GAME_STATUS_RUN;
		}
		if (isPause) return;
		for (int kind = 0; kind < blocks.Length; kind++)
		{
			RangeTarget range = rangeObjects.rangeTargets[trainingRow[blocks[kind]]];
			if (!range.canAddObjet() || targets.Values.Count(up => up == kind) >= trainingRow[blocks[kind] + 1]) continue;
			GameObject target = (GameObject)Instantiate(Resources.Load(LevelData.Training_Target_Path + LevelData.Training_Target_Prefab[kind]));
			if (range.setDummyObj(target)) targets[target] = kind;
			else Destroy(target);
		}
	}

	public override void setPause(bool pause)
	{
		base.setPause(pause);
		foreach (RangeTarget range in rangeObjects.rangeTargets)
		{
			if (pause) range.Pause();
			else range.Resume();
		}
	}

	/// <summary>A hit target scores its kind's points, is taken off and frees its range's slot.</summary>
	public override void killNpc(GameObject go, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL)
	{
		int kind;
		if (!targets.TryGetValue(go, out kind)) return;
		targets.Remove(go);
		playerInfo.killScore += trainingRow[blocks[kind] + 3];
		rangeObjects.rangeTargets[trainingRow[blocks[kind]]].subObjNumber();
		Destroy(go);
		base.killNpc(go, updateKill, isGunShot, isHeadShot, isFlashed, isMGL);
	}
}
