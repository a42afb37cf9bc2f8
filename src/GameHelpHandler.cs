/*
 * Shows or hides a help panel and, while it is shown, waits for the Android back key or a fresh
 * touch to dismiss it, blinking a continue sprite meanwhile. showGameHelp sets the pause flag to
 * the opposite of visibility, and doContinue plays a button sound and hides the panel.
 */
using UnityEngine;
using Paladin.Util;
/// <summary>
/// 游戏帮助处理
/// </summary>
[System.Serializable]
public class  GameHelpHandler: MonoBehaviour {

    //游戏帮助界面
    public GameObject gameHelpPanel;
    //游戏对象
    public GameControlBase gameControl;

	private float continuePassTime=0;
	public UISprite continueSprite;
	public float continueFlashTime=1.0f;

    //是否暂停
    private bool isPause=true;

    [HideInInspector]
    public bool isShow = false;

    /// <summary>
    /// 显示游戏帮助界面
    /// </summary>
    public virtual void showGameHelp(bool _isShow)
    {
        this.isShow = _isShow;
        NGUITools.SetActive(gameHelpPanel, this.isShow);

        // Update returns early while paused, so input is polled only while the panel is visible.
        this.isPause = !this.isShow;
    }

    public virtual void Update(){

        if (this.isPause)
            return;

        bool iskeyDown = Utility.onBack_check();
        if (iskeyDown) {//android Back键
            doContinue();
            return;
        }

        int fingerCount = UnityEngine.Input.touchCount;
        if (fingerCount > 0) {
            Touch touch = Input.GetTouch(0);
            // Only a Began phase counts, so a finger held down before the panel opened does not
            // dismiss it.
            if (touch.phase == TouchPhase.Began) {
                doContinue();
                return;
            }
        }
        
        //处理字体闪烁效果
        continuePassTime = continuePassTime + Time.deltaTime;
        // With continueFlashTime 1.0 the sprite toggles about once a second; resetting to 0 drops
        // any leftover time.
        if (continuePassTime >= continueFlashTime) {
            continueSprite.gameObject.SetActive(!continueSprite.gameObject.activeInHierarchy);
            continuePassTime = 0;
        }
    }

    public virtual void doContinue(){
        ConstInstance.PlaySound(ConstInstance.sound_btn);

        isPause = true;

        showGameHelp(false);
    }
}
