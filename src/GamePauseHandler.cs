/*
 * Passes the pause menu's buttons on to the stage's GameControlBase. In Awake the control is taken
 * from ConstInstance when none is assigned.
 */
using System;
using UnityEngine;

/// <summary>
/// The stage's pause menu: options, and the exit back to the level select.
/// </summary>
[Serializable]
public class GamePauseHandler : MonoBehaviour
{
	public GameControlBase gameControl;
	public OptionHandler optionHandler;
	public bool isQuit;

	public GamePauseHandler() { }

	public virtual void Awake()
	{
		if (!gameControl) gameControl = ConstInstance.gameControl;
	}

	public virtual void showPauseMenu(bool show)
	{
		gameControl.showPauseMenu(show);
	}

	public virtual void OnButtonOption(GameObject button)
	{
		ConstInstance.PlaySound(ConstInstance.Sound.ButtonClick);
		showPauseMenu(false);
		optionHandler.setDisplayMode(OptionMode.GamePage1);
		optionHandler.showPage(true);
	}

	public virtual void OnButtonExit(GameObject button)
	{
		if (!ConstInstance.isFadeLoadingLevel)
		{
			gameControl.showPauseMenu(false);
			isQuit = true;
			// reset puts Time.timeScale back to 1 before the fade, because the time scale is
			// global and would carry a pause or slow motion into the level select.
			gameControl.reset();
			ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GameLevelSelect", true);
		}
		// The click sound plays even when a fade is already loading and the exit is skipped.
		ConstInstance.PlaySound(1);
	}
}
