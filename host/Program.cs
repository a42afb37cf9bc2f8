using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start: plays stage (MAIN, SUB) from the level select as a player would — dismisses the
/// help and the teaching pages, shoots each spawned enemy (not hostages) once it has been on
/// screen for a second and a half, picks up every drop — and prints the waves, kills, score,
/// money and the result. In a hunt every other prey is let go, so that the misses end the hunt.
/// Stage 0-0 is the training range (Training).
/// </summary>
public static class Program
{
	public const float ShootAfter = 1.5f;

	public static int Main(string[] args)
	{
		int main = args.Length > 0 ? int.Parse(args[0]) : 1;
		int sub = args.Length > 1 ? int.Parse(args[1]) : 0;
		Stage.CreateConstInstance();
		Stage.SelectLevel(main, sub);
		if (main == 0 && sub == 0)
		{
			Console.WriteLine("Training range: " + Application.loadedLevelName);
			return Training.Play(Training.Build(), 12) ? 0 : 1;
		}
		GameControl gc = Stage.Build();
		Console.WriteLine("Stage " + main + "-" + sub + ": " + Application.loadedLevelName + ", " + ConstInstance.gameMode);
		return Play(gc, 30 * 60 * 10) ? 0 : 1;
	}

	/// <summary>Plays up to maxFrames frames (calling afterFrame after each); true when the result screen was reached.</summary>
	public static bool Play(GameControl gc, int maxFrames, Action afterFrame = null)
	{
		var seen = new Dictionary<AI_Base, float>();
		var picked = new HashSet<ItemHandler>();
		string wave = string.Empty;
		int preyCount = 0;
		for (int frame = 0; frame < maxFrames; frame++)
		{
			if ((gc.helpHandler && gc.helpHandler.isShow) || gc.gameTeachHandler.isShow) StandIn.Touch();
			StandIn.PlayFrame();
			afterFrame?.Invoke();
			if (gc.gui_waveCount.text != wave)
			{
				wave = gc.gui_waveCount.text;
				Console.WriteLine(wave + "  enemies " + gc.gui_totalEnemy.text);
			}
			foreach (AI_Base ai in UnityEngine.Object.FindObjectsOfType(typeof(AI_Base)))
			{
				if (ai is AI_HOSTAGE_BASE || ai is AI_VIP || !ai.hpScript || ai.hpScript.getHP() <= 0) continue;
				if (!seen.ContainsKey(ai)) seen[ai] = Time.time;
				else if (Time.time - seen[ai] >= ShootAfter && seen[ai] >= 0)
				{
					seen[ai] = -1;
					if (ConstInstance.gameMode == GameMode.Hunting && preyCount++ % 2 == 1) continue;
					ai.hpScript.applyDamage(ai.hpScript.getHP(), false, HurtKind.Gun, 100f, 0f, ai.transform.position, true);
					Console.WriteLine("  shot " + ai.name + ": kills " + gc.playerInfo.killCount + ", score " + gc.playerInfo.killScore + ", money " + gc.playerInfo.killMoney);
				}
			}
			foreach (ItemHandler item in UnityEngine.Object.FindObjectsOfType(typeof(ItemHandler)))
			{
				if (!picked.Add(item)) continue;
				Console.WriteLine("  picked up " + item.itemType);
				item.SendMessage("OnClick");
			}
			if (gc.gameStatus == GameControlBase.GAME_STATUS_RESULT)
			{
				Console.WriteLine("Result: " + gc.gameResult + "  kills " + gc.playerInfo.killCount + ", score " + gc.playerInfo.killScore
					+ ", money " + gc.playerInfo.killMoney + ", casualties " + gc.playerInfo.casualtyCount + ", hostages saved " + gc.hostageSaveCount
					+ ", HP " + gc.playerInfo.hp + ", time " + Time.realtimeSinceStartup.ToString("F1") + " s");
				return true;
			}
		}
		Console.WriteLine("No result after " + maxFrames + " frames (status " + gc.gameStatus + ")");
		return false;
	}
}
