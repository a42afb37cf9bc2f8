/*
 * Drives the level-select screen. Awake and OnEnable choose between the normal and FENC variants
 * of the controls from ConstInstance.useFENC_IAP. Start fills in the star total, starts the banner
 * ad, decides whether the daily-gift page opens and locks the area tabs. Each tab sends its clicks
 * back to OnButtonTab. Leaving for the shop or the main menu hides the ad first, and the pause
 * flag and the open pages decide whether Update reacts to Back.
 */
using System;
using Paladin.Util;
using UnityEngine;

[Serializable]
public class GameLevelSelectMain : MonoBehaviour
{
	public UILabel totalStar;
	public DailyGiftHandler dailyGiftHandler;
	public MissionEventHandler missionEventHandler;
	public GameObject missionEventAlert;
	public GameObject missionEventAlertFENC;
	public GameObject missionButton;
	public GameObject missionButtonFENC;
	public GameObject shopButton;
	public GameObject shopButtonFENC;
	/// <summary>The area tabs, by main level.</summary>
	public LevelTab[] areaTabs = new LevelTab[0];
	
	/// <summary>
	/// Held as an object because it may be any of four viewer types; it stays null while no ad flag
	/// is set.
	/// </summary>
	private System.Object adViewer;
	private bool isPause;

	public virtual void Awake()
	{
		// Only one button of each pair is shown; the FENC variants may be unassigned, so only they
		// are null-checked.
		missionButton.SetActive(!ConstInstance.useFENC_IAP);
		if (missionButtonFENC != null)
			missionButtonFENC.SetActive(ConstInstance.useFENC_IAP);
		shopButton.SetActive(!ConstInstance.useFENC_IAP);
		if (shopButtonFENC != null)
			shopButtonFENC.SetActive(ConstInstance.useFENC_IAP);
	}
	
	public virtual void OnEnable()
	{
		// Completion is rechecked every time the screen is enabled; at most one of the two alerts
		// is on, and neither is on when missionEventCheckAward returns false.
		ConstInstance.missionEventData = MissionData.checkMissionEventCompleted (ConstInstance.missionEventData, ConstInstance.missionEventAct);
		bool missionCheck = ConstInstance.missionEventCheckAward ();
		missionEventAlert.SetActive (!ConstInstance.useFENC_IAP && missionCheck);
		if (missionEventAlertFENC != null)
			missionEventAlertFENC.SetActive (ConstInstance.useFENC_IAP && missionCheck);
	}
	
	public virtual void Start()
	{
		totalStar.text = string.Empty + ConstInstance.getAllStageStar ();
		showAD (true);	
		// The daily-gift page opens only outside FENC mode and only when getDailyGift returns
		// true; every other case hides it.
		if (!ConstInstance.useFENC_IAP)
			if (ConstInstance.getDailyGift ())
			{
				dailyGiftHandler.setDayCount (ConstInstance.hasDailyGift);
				dailyGiftHandler.showPage(true);
			}
			else
				dailyGiftHandler.showPage (false);
		else
			dailyGiftHandler.showPage (false);
		// The mission page is hidden through its parent, so Update's activeInHierarchy check on
		// the handler stays false until that parent is reactivated.
		missionEventHandler.transform.parent.gameObject.SetActive(false);
		ScreenParameter.updateScale(1);
		// Areas 0 and 1 are open; an area opens once every stage of the area before has a star.
		for (int i = 0; i < areaTabs.Length; i++)
		{
			areaTabs[i].setTabIndex(i);
			// For i = 2, IndexOf returns -1 when the data for area 1 holds no 0, which leaves the
			// tab open; any 0 locks it.
			areaTabs[i].setTabLocked(i > 1 && System.Array.IndexOf(ConstInstance.CampaignLevelData[i - 1], 0) >= 0);
			areaTabs[i].addButtonMessageTarget(gameObject, "OnButtonTab");
		}
	}

	/// <summary>An open area tab makes its area the one the level buttons load.</summary>
	public virtual void OnButtonTab(GameObject tab)
	{
		LevelTab areaTab = tab.GetComponent<LevelTab>();
		// A click on a locked tab changes nothing, and the index is the array position set in
		// Start.
		if (!areaTab.getTabLocked()) ConstInstance.mainLevelSelectIndex = areaTab.getTabIndex();
	}
	
	public virtual bool getPause()
	{
		return isPause;
	}
	public virtual void setPause(bool pause)
	{
		// Pausing hides the ad and resuming shows it.
		setPause(pause, !pause);
	}
	public virtual void setPause(bool pause, bool isShowAD)
	{
		isPause = pause;
		showAD(isShowAD);
	}
	
	public virtual void showAD(bool isShow)
	{
		// The viewer is built on the first call that finds an ad flag set, checking AdMob, Adwo,
		// Umeng, then PaladinJin in that order.
		if (adViewer == null)
			if (ConstInstance.useAdMob)
				adViewer = new AdMobViewer(ConstInstance.operatorChannel, ConstInstance.buildLocal, false);
			else if(ConstInstance.useAdwo)
			 	adViewer = new AdwoViewer(ConstInstance.operatorChannel, ConstInstance.buildLocal, false);
			else if(ConstInstance.useUmeng)
					adViewer = new UmengViewer(ConstInstance.operatorChannel, ConstInstance.buildLocal, false);
				else if(ConstInstance.usePaladinJinOfferBanner)
						adViewer = new PaladinJinViewer();
		
		if (adViewer != null)
		{
			// The same flag order picks the cast, so it matches the viewer built above.
			if (ConstInstance.useAdMob)
				(adViewer as AdMobViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			else if (ConstInstance.useAdwo)
				(adViewer as AdwoViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			else if (ConstInstance.useUmeng)
				(adViewer as UmengViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);
			else if (ConstInstance.usePaladinJinOfferBanner)
				(adViewer as PaladinJinViewer).setupAds(isShow, 81, ConstInstance.showAdMobDebug);  
		}
			
	}
	
	public virtual void Update()
	{
		// Back opens the main menu only while the screen is unpaused and neither the daily-gift
		// page nor the mission page is active.
		if (isPause)
			return;
		
		if (dailyGiftHandler.gameObject.activeInHierarchy)
			return;
		
		if (missionEventHandler.gameObject.activeInHierarchy)
			return;
		
		if (Utility.onBack_check())
			openMainMenu2();
    }
    
    public virtual void openStore(GameObject gameObject)
    {
		// In FENC mode the store stays shut while hasTeaching is 0; openMissionEvent applies the
		// same check.
		if (ConstInstance.useFENC_IAP && ConstInstance.hasTeaching == 0)
			return;
		ConstInstance.PlaySound(ConstInstance.Sound.ButtonClick);
		openStore2();
    }

	public virtual void openStore2()
	{
        showAD(false);
		ConstInstance.openStorefromGame = false;
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GunShop",true);
	}

	public virtual void openMainMenu(GameObject gameObject)
	{
		ConstInstance.PlaySound(1);
		openMainMenu2();
	}
	
	public virtual void openMainMenu2()
	{
        showAD(false);
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("MainMenu",true);
	}
	
	public virtual void openMissionEvent()
	{
		if (ConstInstance.useFENC_IAP && ConstInstance.hasTeaching == 0)
			return;
		
		ConstInstance.PlaySound(ConstInstance.Sound.ButtonClick);
		if (missionEventHandler)
		{
			ConstInstance.missionEventData = MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
			missionEventHandler.showPage();
		}
	}
}
