using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The result screen: the stage's values, the money paid into the wallet, the stars of a cleared
/// level, the teaching's and the safe-house items' progress, the unlock, rating and trial
/// pop-ups, and the way back.
/// </summary>
[Serializable]
public class GameResultHandler : MonoBehaviour
{
	public GameObject resultPanel;
	public UILabel[] resultLabels = new UILabel[0];
	public GameObject unlockPopUp;
	public GameObject ratingPopUp;
	public GameObject trialPopUp;
	public int[] results = new int[0];
	public bool isFail;
	[NonSerialized]
	public static bool isRatingAsked;
	bool isFirstClear;

	/// <summary>Shows the values, pays the money earned (score money and casualty money) as coins and saves.</summary>
	public virtual void updateResults(int[] _results, bool _isFail)
	{
		results = _results;
		isFail = _isFail;
		for (int i = 0; i < resultLabels.Length && i < results.Length; i++)
			if (resultLabels[i]) resultLabels[i].text = string.Empty + results[i];
		ConstInstance.updatePlayerCoin(results[4] + results[6]);
		if (!isFail)
		{
			int[] stars = ConstInstance.CampaignLevelData[ConstInstance.mainLevelSelectIndex];
			isFirstClear = stars[ConstInstance.subLevelSelectIndex] == 0;
			float hp = ConstInstance.gameControl ? ConstInstance.gameControl.playerInfo.hp : 0f;
			int star = hp * 3 > PlayerInfo.MAX_HP * 2 ? 3 : hp * 3 > PlayerInfo.MAX_HP ? 2 : 1;
			stars[ConstInstance.subLevelSelectIndex] = Mathf.Max(stars[ConstInstance.subLevelSelectIndex], star);
			// The teaching moves on to the next teaching stage; it is over after 1-2.
			if (ConstInstance.isTeaching() && ++ConstInstance.teachingSubLevel > 2) ConstInstance.hasTeaching = 1;
		}
		// The booty picked up counts toward the booty items, the cleared stages of each area toward
		// its campaign item; an item whose progress reaches its target can be claimed.
		int[] booty = ConstInstance.gameControl ? ConstInstance.gameControl.playerInfo.safeHouseItem : new int[0];
		for (int t = 0; t < ConstInstance.SafeHouseItems.Length; t++)
		{
			int[] items = ConstInstance.SafeHouseItems[t];
			for (int i = 0; i < LevelData.SafeHouseItemData[t].Length; i++)
			{
				if (t == 0) items[i * 2 + 1] = ConstInstance.CampaignLevelData[i + 1].Count(s => s > 0);
				else if (i < booty.Length) items[i * 2 + 1] += booty[i];
				if (items[i * 2] == (int)SafeHouseItemState.Lock && items[i * 2 + 1] >= int.Parse(LevelData.SafeHouseItemData[t][i][1])) items[i * 2] = (int)SafeHouseItemState.RewardOK;
			}
		}
		ConstInstance.writeFile();
	}

	/// <summary>The result screen's button: back to the level select, as the pause menu's exit.</summary>
	public virtual void OnButtonExit(GameObject button)
	{
		if (!ConstInstance.isFadeLoadingLevel)
		{
			ConstInstance.gameControl.reset();
			ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GameLevelSelect", true);
		}
		ConstInstance.PlaySound(1);
	}

	public virtual void showGameResult(bool show)
	{
		if (resultPanel) NGUITools.SetActive(resultPanel, show);
	}

	/// <summary>The first clear of a level unlocks the next one.</summary>
	public virtual void checkUnlockPopUp()
	{
		if (unlockPopUp) unlockPopUp.SetActive(!isFail && isFirstClear);
	}

	/// <summary>The player is asked once, after a cleared level, to rate the game.</summary>
	public virtual void checkRatingPopUp()
	{
		if (isFail || isRatingAsked) return;
		isRatingAsked = true;
		if (ratingPopUp) ratingPopUp.SetActive(true);
	}

	/// <summary>A trial build shows the purchase pop-up after the levels of the trial.</summary>
	public virtual void checkTrialPopUp()
	{
		if (trialPopUp) trialPopUp.SetActive(ConstInstance.isTrialVersion && ConstInstance.mainLevelSelectIndex >= ConstInstance.trialLastLevel);
	}
}
