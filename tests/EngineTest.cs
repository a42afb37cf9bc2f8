using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts from an empty engine, a fixed random seed, its own save folder and the game's
/// state as a new install has it.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		StandIn.Reset();
		UnityEngine.Random.seed = 7;
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "program-test-" + Guid.NewGuid().ToString("N"));
		ConstInstance.instance = null;
		ConstInstance.gameControl = null;
		AI_Base.gameControl = null;
		ConstInstance.mainLevelSelectIndex = 1;
		ConstInstance.subLevelSelectIndex = 0;
		ConstInstance.playerCash = ConstInstance.playerCoin = 0;
		ConstInstance.missionEventAct = new int[16];
		ConstInstance.hasTeaching = ConstInstance.teachingSubLevel = 0;
		ConstInstance.helpShowCount = 1;
		ConstInstance.isFadeLoadingLevel = ConstInstance.openStorefromGame = ConstInstance.openUpgradingPage = false;
		ConstInstance.useSecondaryWeapon = false;
		ConstInstance.levelEquipment = new int[4];
		ConstInstance.lastSound = -1;
		ConstInstance.CampaignLevelData = Array.ConvertAll(LevelResourceLoader.level_name, m => new int[m.Length]);
		ConstInstance.SafeHouseItems = Array.ConvertAll(LevelData.SafeHouseItemData, t => new int[t.Length * 2]);
	}

	public virtual void Dispose()
	{
		StandIn.Reset();
		if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
	}

	/// <summary>Selects the level from the level select and builds its stage.</summary>
	protected static GameControl StartStage(int main, int sub)
	{
		Stage.CreateConstInstance();
		Stage.SelectLevel(main, sub);
		return Stage.Build();
	}

	/// <summary>Plays frames until the condition holds (at most maxFrames).</summary>
	protected static void PlayUntil(Func<bool> condition, int maxFrames = 3000, bool touchHelp = true)
	{
		for (int i = 0; i < maxFrames && !condition(); i++)
		{
			if (touchHelp && ConstInstance.gameControl && ((ConstInstance.gameControl.helpHandler && ConstInstance.gameControl.helpHandler.isShow) || (ConstInstance.gameControl.gameTeachHandler && ConstInstance.gameControl.gameTeachHandler.isShow))) StandIn.Touch();
			StandIn.PlayFrame();
		}
		Assert.True(condition(), "condition not reached");
	}

	protected static void Frames(int count, float step = 1f / 30f)
	{
		for (int i = 0; i < count; i++) StandIn.PlayFrame(step);
	}

	protected static T Add<T>(string name = "test") where T : Component
	{
		return (T)new GameObject(name).AddComponent(typeof(T));
	}

	/// <summary>Positions equal as Unity compares them (within 1e-5).</summary>
	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(expected == actual, "expected " + expected + ", got " + actual);
	}

	protected static void Shoot(AI_Base ai)
	{
		ai.hpScript.applyDamage(ai.hpScript.getHP(), false, HurtKind.Gun, 100f, 0f, ai.transform.position, true);
	}
}
