/*
 * Tests the level select screen and its pages, which read and write the static game state held in
 * ConstInstance. The constructor gives each test fresh mission events and a cleared daily gift
 * day, and each test sets any further state before building the screen with LevelSelectScene. That
 * helper wires every field while the root is inactive, so GameLevelSelectMain first wakes with its
 * references set. A played frame then runs Start, after which the tests check active flags, label
 * texts, the banner and the scene being loaded. The smaller page scripts are tested on their own,
 * on objects made by Add.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests : EngineTest
{
	/// <summary>
	/// xUnit creates a new instance for every test, so this runs before each one and the static
	/// values do not carry over from test to test.
	/// </summary>
	public LevelSelectTests()
	{
		ConstInstance.useFENC_IAP = false;
		ConstInstance.lastDailyGiftDay = 0;
		// Two mission events; the tests fill missionEventAct[9] or [12] to complete one or the
		// other.
		ConstInstance.missionEventData = new[] { new MissionEvent(0, 9, 0, 0, 0), new MissionEvent(1, 12, 0, 1, 0) };
	}

	public override void Dispose()
	{
		// Reset here as well, because one test sets this static flag to true.
		ConstInstance.useFENC_IAP = false;
		base.Dispose();
	}

	/// <summary>
	/// A new object starts active, but under an inactive parent it is not active in the hierarchy,
	/// so nothing added to it wakes yet.
	/// </summary>
	static GameObject Child(GameObject parent, string name)
	{
		var go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>The level select scene's objects with the screen script added last, as the scene holds them.</summary>
	static GameLevelSelectMain LevelSelectScene()
	{
		// This runs first so that ConstInstance.instance and its levelLoadFade exist for the
		// screen.
		Stage.CreateConstInstance();
		var root = new GameObject("LevelSelect");
		root.SetActive(false);
		var main = (GameLevelSelectMain)root.AddComponent(typeof(GameLevelSelectMain));
		main.totalStar = (UILabel)Child(root, "Stars").AddComponent(typeof(UILabel));
		main.dailyGiftHandler = (DailyGiftHandler)Child(root, "DailyGift").AddComponent(typeof(DailyGiftHandler));
		main.dailyGiftHandler.dailyItems = Enumerable.Range(0, 7).Select(i =>
		{
			var item = (DailyItem)Child(main.dailyGiftHandler.gameObject, "Day" + i).AddComponent(typeof(DailyItem));
			item.day = (UILabel)item.gameObject.AddComponent(typeof(UILabel));
			item.icon = (UISprite)Child(item.gameObject, "Icon").AddComponent(typeof(UISprite));
			item.amount = (UILabel)Child(item.gameObject, "Amount").AddComponent(typeof(UILabel));
			return item;
		}).ToArray();
		main.missionEventHandler = (MissionEventHandler)Child(Child(root, "MissionPage"), "Missions").AddComponent(typeof(MissionEventHandler));
		main.missionEventHandler.missionLabels = new[] { (UILabel)Child(main.missionEventHandler.gameObject, "Line0").AddComponent(typeof(UILabel)) };
		main.missionEventAlert = Child(root, "Alert");
		main.missionEventAlertFENC = Child(root, "AlertFENC");
		main.missionButton = Child(root, "Missions");
		main.missionButtonFENC = Child(root, "MissionsFENC");
		main.shopButton = Child(root, "Shop");
		main.shopButtonFENC = Child(root, "ShopFENC");
		main.areaTabs = Enumerable.Range(0, LevelResourceLoader.level_name.Length).Select(i =>
		{
			var tab = (LevelTab)Child(root, "Tab" + i).AddComponent(typeof(LevelTab));
			tab.tabLocked = (UISprite)Child(tab.gameObject, "Lock").AddComponent(typeof(UISprite));
			return tab;
		}).ToArray();
		// Activation wakes the root's components before visiting the children, so
		// GameLevelSelectMain's Awake and OnEnable run before those of the handlers and tabs;
		// Start follows on the next frame.
		root.SetActive(true);
		return main;
	}

	[Fact]
	public void Level_select_shows_the_stars_the_due_daily_gift_the_mission_alert_and_the_banner()
	{
		// Three stars in area 1 plus two in area 2 give the "5" checked in totalStar.
		ConstInstance.CampaignLevelData[1][0] = 3;
		ConstInstance.CampaignLevelData[2][4] = 2;
		// A counter at its target makes that mission due, which shows the alert.
		ConstInstance.missionEventAct[9] = MissionData.targets[9];

		GameLevelSelectMain main = LevelSelectScene();
		StandIn.PlayFrame();

		Assert.True(main.missionButton.activeSelf);
		Assert.False(main.missionButtonFENC.activeSelf);
		Assert.True(main.shopButton.activeSelf);
		Assert.True(main.missionEventAlert.activeSelf);
		Assert.False(main.missionEventAlertFENC.activeSelf);
		Assert.Equal("5", main.totalStar.text);
		Assert.True(main.dailyGiftHandler.gameObject.activeSelf);
		Assert.Equal(1, main.dailyGiftHandler.dayCount);
		Assert.Equal("Day 1", main.dailyGiftHandler.dailyItems[0].day.text);
		// The mission page, the handler's parent, stays hidden.
		Assert.False(main.missionEventHandler.transform.parent.gameObject.activeSelf);
		Assert.IsType<AdMobViewer>(AdBanner.last);
		Assert.True(AdBanner.last.shown);
	}

	[Fact]
	public void Each_button_leads_to_its_scene_and_the_back_key_waits_for_open_pages_and_pause()
	{
		GameLevelSelectMain main = LevelSelectScene();
		StandIn.PlayFrame();
		// A first visit shows the daily gift page on the first frame, so this back key loads
		// nothing.
		StandIn.PressKey(KeyCode.Escape);
		StandIn.PlayFrame();
		Assert.Null(ConstInstance.instance.levelLoadFade.levelName);

		main.dailyGiftHandler.showPage(false);
		// Pausing hides the banner and the back key is still ignored; only after the unpause does
		// it fade to MainMenu.
		main.setPause(true);
		Assert.False(AdBanner.last.shown);
		StandIn.PressKey(KeyCode.Escape);
		StandIn.PlayFrame();
		Assert.Null(ConstInstance.instance.levelLoadFade.levelName);

		main.setPause(false);
		StandIn.PressKey(KeyCode.Escape);
		StandIn.PlayFrame();
		Assert.Equal("MainMenu", ConstInstance.instance.levelLoadFade.levelName);

		// Opening the store hides the banner, clears openStorefromGame, and leads to GunShop
		// within the frames PlayUntil plays.
		main.openStore(null);
		Assert.False(AdBanner.last.shown);
		Assert.False(ConstInstance.openStorefromGame);
		PlayUntil(() => Application.loadedLevelName == "GunShop");
	}

	[Fact]
	public void The_FENC_flavour_shows_its_own_buttons_and_alert_and_no_daily_gift()
	{
		ConstInstance.useFENC_IAP = true;
		ConstInstance.hasTeaching = 0;
		ConstInstance.missionEventAct[12] = MissionData.targets[12];

		GameLevelSelectMain main = LevelSelectScene();
		StandIn.PlayFrame();

		Assert.False(main.missionButton.activeSelf);
		Assert.True(main.missionButtonFENC.activeSelf);
		Assert.True(main.shopButtonFENC.activeSelf);
		Assert.True(main.missionEventAlertFENC.activeSelf);
		Assert.False(main.missionEventAlert.activeSelf);
		Assert.False(main.dailyGiftHandler.gameObject.activeSelf);
		// In this flavour neither button starts a scene load or shows the mission page.
		main.openStore(null);
		main.openMissionEvent();
		Assert.Null(ConstInstance.instance.levelLoadFade.levelName);
		Assert.False(main.missionEventHandler.gameObject.activeInHierarchy);
	}

	[Fact]
	public void A_first_visit_pays_day_ones_gift_once_and_a_restart_the_same_day_pays_nothing()
	{
		GameLevelSelectMain main = LevelSelectScene();
		StandIn.PlayFrame();
		// Closing the page pays day one's gift and hides the page.
		main.dailyGiftHandler.OnButtonClose(null);
		Assert.Equal(DailyGiftHandler.dailyGifts[0][2], ConstInstance.playerCash);
		Assert.False(main.dailyGiftHandler.gameObject.activeSelf);

		// Reset destroys every object but keeps ConstInstance's statics; the cash and gift day are
		// then zeroed, yet the assertions below expect the first payout back and no second gift
		// page.
		StandIn.Reset();
		ConstInstance.lastDailyGiftDay = ConstInstance.playerCash = 0;
		main = LevelSelectScene();
		StandIn.PlayFrame();
		Assert.False(main.dailyGiftHandler.gameObject.activeSelf);
		Assert.Equal(DailyGiftHandler.dailyGifts[0][2], ConstInstance.playerCash);
	}

	[Fact]
	public void An_open_area_tab_chooses_the_area_the_level_buttons_load_and_a_locked_one_changes_nothing()
	{
		// Every level of area 1 gets one star.
		ConstInstance.CampaignLevelData[1] = ConstInstance.CampaignLevelData[1].Select(s => 1).ToArray();
		GameLevelSelectMain main = LevelSelectScene();
		StandIn.PlayFrame();

		// Tab 3 is locked, so the area index stays at 1; the open tab 2 makes the button below
		// load level 4 of area 2.
		main.areaTabs[3].SendMessage("OnClick");
		Assert.Equal(1, ConstInstance.mainLevelSelectIndex);
		main.areaTabs[2].SendMessage("OnClick");
		var button = Add<GameLevelSelect>("LevelButton");
		button.subLevelIndex = 4;
		button.LoadLevel();
		PlayUntil(() => Application.loadedLevelName == LevelResourceLoader.getLevelName(2, 4));
	}

	[Fact]
	public void A_daily_item_shows_its_day_its_cash_or_diamond_icon_and_amount()
	{
		var item = Add<DailyItem>();
		item.day = Add<UILabel>();
		item.icon = Add<UISprite>();
		item.amount = Add<UILabel>();

		// The array reads day, kind, amount: kind 1 shows the diamond icon, kind 0 the cash icon,
		// and the amount becomes the label text.
		item.setProperty(new[] { 3, 1, 2 });
		Assert.Equal("Day 3", item.day.text);
		Assert.Equal("gift_diamond", item.icon.spriteName);
		Assert.Equal("2", item.amount.text);
		item.setProperty(new[] { 4, 0, 300 });
		Assert.Equal("gift_cash", item.icon.spriteName);
	}

	[Fact]
	public void The_free_gift_page_names_a_weapon_a_mercenary_or_cash_and_its_reward_button_pays_cash_once_and_closes_it()
	{
		var gift = Add<FreeGiftHandler>("FreeGift");
		gift.textTitle = Add<UILabel>();
		gift.textInfo = Add<UILabel>();
		gift.icon_gun = Add<UISprite>("Gun");
		gift.icon_mercenary = Add<UISprite>("Mercenary");
		gift.icon_flare = Add<UISprite>("Flare");
		gift.mainMenuHandler = Add<MainMenuHandler>();
		gift.infoColor = Color.red;

		ConstInstance.freeGiftState = 1;
		ConstInstance.freeGiftWeaponKind = 0;
		ConstInstance.freeGiftWeaponIndex = 1;
		gift.showPage(true);
		// The red infoColor appears in the text as the [FF0000]...[-] colour tag.
		Assert.Equal("You got the [FF0000]M4[-]!", gift.textInfo.text);
		Assert.True(gift.icon_gun.gameObject.activeSelf);
		Assert.False(gift.icon_mercenary.gameObject.activeSelf);

		ConstInstance.freeGiftState = 2;
		ConstInstance.freeGiftMercenaryIndex = 1;
		gift.showPage(true);
		Assert.Equal("[FF0000]Mercenary[-] joins your team!", gift.textInfo.text);
		Assert.True(gift.icon_mercenary.gameObject.activeSelf);
		Assert.Equal(300, gift.icon_flare.width);

		ConstInstance.freeGiftState = 3;
		ConstInstance.freeGiftAmount = 500;
		gift.showPage(true);
		Assert.Equal("You got [FF0000]500[-] cash!", gift.textInfo.text);
		Assert.Equal("gift_cash", gift.icon_gun.spriteName);

		gift.mainMenuHandler.isFreeGiftPage = true;
		gift.OnButtonFreeGiftReward(null);
		Assert.False(gift.mainMenuHandler.isFreeGiftPage);
		Assert.False(gift.gameObject.activeSelf);
		// A second click pays nothing more. The statics are then overwritten with 7, and readFile
		// must restore 500 cash and state 0, which shows the reward was saved.
		gift.OnButtonFreeGiftReward(null);
		ConstInstance.playerCash = ConstInstance.freeGiftState = 7;
		ConstInstance.readFile();
		Assert.Equal(500, ConstInstance.playerCash);
		Assert.Equal(0, ConstInstance.freeGiftState);
	}

	[Fact]
	public void A_mission_is_complete_when_its_counter_reaches_its_target_and_its_claim_pays_its_reward_once()
	{
		GameLevelSelectMain main = LevelSelectScene();
		// One short of the target, checkMissionEventCompleted leaves nothing to claim.
		ConstInstance.missionEventAct[9] = MissionData.targets[9] - 1;
		MissionData.checkMissionEventCompleted(ConstInstance.missionEventData, ConstInstance.missionEventAct);
		Assert.False(ConstInstance.missionEventCheckAward());

		ConstInstance.missionEventAct[9]++;
		// At the target, opening the page sets event 0 to state 2, makes the award claimable and
		// shows the page.
		main.openMissionEvent();

		Assert.Equal(2, ConstInstance.missionEventData[0].eventState);
		Assert.True(ConstInstance.missionEventCheckAward());
		Assert.True(main.missionEventHandler.gameObject.activeInHierarchy);
		Assert.Equal("Mission 9: 20/20 (reward)", main.missionEventHandler.missionLabels[0].text);

		// Two claims pay the reward only once, set state 3 and drop "(reward)" from the label.
		main.missionEventHandler.OnButtonReward(null);
		main.missionEventHandler.OnButtonReward(null);
		Assert.Equal(MissionData.rewards[9], ConstInstance.playerCash);
		Assert.Equal(3, ConstInstance.missionEventData[0].eventState);
		Assert.Equal("Mission 9: 20/20", main.missionEventHandler.missionLabels[0].text);
	}

	/// <summary>
	/// A message target that counts each OnLevel call it receives.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public int clicks;
		public void OnLevel(GameObject button) { clicks++; }
	}

	[Fact]
	public void A_level_tab_click_reaches_each_target_and_its_arrows_follow_the_drag_camera()
	{
		var tab = Add<LevelTab>("Tab");
		tab.gameObject.AddComponent(typeof(TabArrowHandler));
		var first = Add<Receiver>();
		var second = Add<Receiver>();
		tab.addButtonMessageTarget(first.gameObject, "OnLevel");
		tab.addButtonMessageTarget(second.gameObject, "OnLevel");
		var view = Add<UIDraggableCamera>("View");
		UISprite left = Add<UISprite>("Left"), right = Add<UISprite>("Right");

		// One click reaches both registered targets exactly once.
		tab.SendMessage("OnClick");
		tab.setDragTarget(view, left, right);
		// With maxX at 10, the test expects the left arrow hidden and the right one shown after a
		// frame.
		tab.GetComponent<TabArrowHandler>().maxX = 10;
		StandIn.PlayFrame();

		Assert.Equal(1, first.clicks);
		Assert.Equal(1, second.clicks);
		Assert.False(left.gameObject.activeSelf);
		Assert.True(right.gameObject.activeSelf);
	}

	[Fact]
	public void The_help_shows_blinks_continue_and_closes_on_the_back_key_and_names_its_items()
	{
		var help = Add<GameHelpHandler>();
		help.gameHelpPanel = new GameObject("Panel");
		help.continueSprite = Add<UISprite>("Continue");
		help.showGameHelp(true);
		// After these frames the panel is still shown and the continue sprite is in its hidden
		// phase.
		Frames(31);
		Assert.True(help.gameHelpPanel.activeSelf);
		Assert.False(help.continueSprite.gameObject.activeSelf);

		StandIn.PressKey(KeyCode.Escape);
		StandIn.PlayFrame();
		Assert.False(help.isShow);
		Assert.False(help.gameHelpPanel.activeSelf);

		var item = Add<HelpItemHandler>();
		item.item_id = 4;
		item.item_icon = Add<UISprite>();
		item.item_name = Add<UILabel>();
		item.item_description = Add<UILabel>();
		// This frame runs the item's Start; item_id 4 must give the Helmet name, description
		// [0][4][1] and the matching icon.
		StandIn.PlayFrame();
		Assert.Equal("[u]Helmet[/u]", item.item_name.text);
		Assert.Equal(LevelData.Help_Item_String[0][4][1], item.item_description.text);
		Assert.Equal("help_items_Helmet", item.item_icon.spriteName);
	}
}
