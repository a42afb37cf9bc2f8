/*
 * Handles the pause-menu buttons during training play by overriding the base pause handler's
 * option and exit actions. Options swaps the pause menu for the small in-game option page, while
 * exit leaves the level.
 */
using UnityEngine;

[System.Serializable]
public class TrainingGamePauseHandler : GamePauseHandler
{
    public TrainingGamePauseHandler() {}

    override public void OnButtonOption(GameObject gameObject) {
        ConstInstance.PlaySound(ConstInstance.Sound.ButtonClick);
        if (Debug.isDebugBuild) Debug.Log("TrainingGamePauseHandler OnButtonOption()");
        showPauseMenu(false);
        optionHandler.setDisplayMode(OptionMode.SmallGamePage1);
        optionHandler.showPage(true);
    }

    override public void OnButtonExit(GameObject gameObject) {
        if (Debug.isDebugBuild) Debug.Log("TrainingGamePauseHandler OnButtonExit()");
        // Skipped while a fade-load is running, so a second level load is not started; the click
        // sound below still plays.
        if (!ConstInstance.isFadeLoadingLevel) {
            gameControl.showPauseMenu(false);
            isQuit = true;
            // Returns to GunShop when training was opened from the store, otherwise to
            // GameLevelSelect.
            ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(!ConstInstance.openTrainingfromStore ? "GameLevelSelect" : "GunShop", true);
        }
        ConstInstance.PlaySound(1);
    }
}
