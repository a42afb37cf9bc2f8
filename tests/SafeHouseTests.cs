/*
 * Tests for the safe house screens: the view switch and back navigation, item tiles, the item info
 * panel with progress and rewards, the help panel, and saving. As these tests use it,
 * ConstInstance.SafeHouseItems[category][index*2] is an item's state and [index*2+1] its collected
 * count. The constructor clears Leaderboard.scores and FlurryUtil.events so each test sees only
 * its own submissions. The helpers Widget, Tile and InfoPanel wire by hand the widget fields the
 * components read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SafeHouseTests : EngineTest
{
	public SafeHouseTests()
	{
		Leaderboard.scores.Clear();
		FlurryUtil.events.Clear();
		SafeHouseMain.setView(true);
	}

	/// <summary>
	/// Creates component T on a fresh game object with the given name.
	/// </summary>
	static T Widget<T>(string name) where T : Component { return Add<T>(name); }

	[Fact]
	public void The_safe_house_shows_its_view_and_its_back_key_and_button_go_to_the_main_menu()
	{
		Stage.CreateConstInstance();
		var root = new GameObject("SafeHouse");
		// The root stays inactive while its references are set, so activation already sees them.
		// With useEditor true and isSafeHouse false, the house object must end up hidden and the
		// slot object shown.
		root.SetActive(false);
		var main = (SafeHouseMain)root.AddComponent(typeof(SafeHouseMain));
		main.safeHouseObject = new[] { new GameObject("House") };
		main.slotObject = new[] { new GameObject("Slots") };
		main.useEditor = true;
		main.isSafeHouse = false;
		root.SetActive(true);
		Assert.False(main.safeHouseObject[0].activeSelf);
		Assert.True(main.slotObject[0].activeSelf);

		main.useEditor = false;
		// With the editor flag off and the view flag set, Escape on the next frame must show the
		// house object and aim the level load fade at MainMenu.
		SafeHouseMain.setView(true);
		main.setCameraObject();
		StandIn.PressKey(KeyCode.Escape);
		StandIn.PlayFrame();
		Assert.True(main.safeHouseObject[0].activeSelf);
		Assert.Equal("MainMenu", ConstInstance.instance.levelLoadFade.levelName);

		// Help must play HelpButtonClick; back must end in MainMenu actually loading, which
		// PlayUntil waits for.
		main.onButtonHelp(null);
		Assert.Equal((int)ConstInstance.Sound.HelpButtonClick, ConstInstance.lastSound);
		main.onButtonBack(null);
		PlayUntil(() => Application.loadedLevelName == "MainMenu");
	}

	/// <summary>
	/// Builds a tile with its five widgets, then sets type, index and the shared focus sprite.
	/// Sprite names count from one: type 1, index 1 must show booty_item_2.
	/// </summary>
	static SafeHouseItem Tile(int type, int index, UISprite focus)
	{
		var tile = Add<SafeHouseItem>("Tile");
		tile.itemBackground = Widget<UISprite>("Background");
		tile.itemSprite = Widget<UISprite>("Sprite");
		tile.itemLock = Widget<UISprite>("Lock");
		tile.newAlert = Widget<UISprite>("New");
		tile.itemScore = Widget<UILabel>("Score");
		tile.setItemType(type);
		tile.setItemIndex(index);
		tile.setFocus(focus);
		return tile;
	}

	[Fact]
	public void A_tile_shows_its_item_and_state_and_a_click_moves_the_focus()
	{
		UISprite focus = Widget<UISprite>("Focus");
		// Slot 2*2 holds the state of booty item 2, so only that tile is owned; item 1 keeps its
		// default state and must read as locked.
		ConstInstance.SafeHouseItems[1][2 * 2] = (int)SH_ItemStatus.Own;
		SafeHouseItem locked = Tile(1, 1, focus), owned = Tile(1, 2, focus);
		// The owned tile sits at x 4 so that clicking it visibly moves the focus sprite there.
		owned.transform.position = new Vector3(4, 0, 0);

		foreach (SafeHouseItem tile in new[] { locked, owned }) { tile.setItemSprite(); tile.setItemStatus(); }
		owned.setNew(true);

		Assert.Equal("booty_item_2", locked.itemSprite.spriteName);
		Assert.Equal(LevelData.SafeHouseItemData[1][1][2], locked.itemScore.text);
		Assert.True(locked.isLocked());
		Assert.True(locked.itemLock.gameObject.activeSelf);
		Assert.Equal("board_decoration", locked.itemBackground.spriteName);
		Assert.False(owned.isLocked());
		Assert.Equal("board_decoration_own", owned.itemBackground.spriteName);
		Assert.True(owned.newAlert.gameObject.activeSelf);

		// Clicking the owned tile moves focus and leaves lastSound at -1, while clicking the
		// locked one sets lastSound to 0.
		owned.SendMessage("OnClick");
		Assert.Equal(4, focus.transform.position.x);
		Assert.Equal(-1, ConstInstance.lastSound);
		locked.SendMessage("OnClick");
		Assert.Equal(0, ConstInstance.lastSound);
	}

	/// <summary>
	/// Builds an inactive info panel and its handler. Reflection then gives every public
	/// UIWidget-typed field a new component of that exact field type, each on its own game object.
	/// The background bar is 300 wide so progress widths scale from it. Red and blue appear in
	/// label text as [FF0000] and [0000FF].
	/// </summary>
	static SafeHouseItemInfo InfoPanel(out SafeHouseItemHandler handler)
	{
		var info = Add<SafeHouseItemInfo>("Info");
		info.gameObject.SetActive(false);
		handler = Add<SafeHouseItemHandler>("Handler");
		handler.totalScore = Widget<UILabel>("Total");
		info.itemHandler = handler;
		foreach (var f in typeof(SafeHouseItemInfo).GetFields().Where(f => typeof(UIWidget).IsAssignableFrom(f.FieldType)))
			f.SetValue(info, new GameObject(f.Name).AddComponent(f.FieldType));
		info.ProgressValue.gameObject.AddComponent(typeof(UIAnchor));
		info.Progress_b.width = 300;
		info.RewardButton = Widget<UIButton>("Reward");
		info.targetValueColor = Color.red;
		info.currentValueColor = Color.blue;
		info.otherUI = new[] { Widget<UICamera>("OtherUI") };
		return info;
	}

	[Fact]
	public void Item_info_shows_name_target_progress_score_and_a_reward_that_an_incomplete_item_cannot_claim_and_turns_the_other_UI_off()
	{
		SafeHouseItemInfo info = InfoPanel(out _);
		// Slot 2*2+1 is booty item 2's count; its target is 15, as the expected texts show.
		ConstInstance.SafeHouseItems[1][2 * 2 + 1] = 7;

		info.setLayout(1, 2);
		info.gameObject.SetActive(true);

		Assert.Equal("Booty 3", info.ItemName.text);
		Assert.Equal("Collect [FF0000]15[-] of booty 3.", info.ItemInfo.text);
		Assert.Equal(UIWidget.Pivot.Left, info.ItemInfo.pivot);
		Assert.Equal("[0000FF]7[-]/[FF0000]15[-]", info.ProgressValue.text);
		// The filled bar is the background width scaled by count over target: 300 * 7 / 15 = 140
		// in integer math.
		Assert.Equal(300 * 7 / 15, info.Progress_f.width);
		Assert.Equal("slotmachine_icon_3", info.ItemIcon.spriteName);
		Assert.Equal(info.ItemIcon.gameObject, info.ProgressValue.GetComponent<UIAnchor>().container);
		Assert.Equal("150", info.ScoreValue.text);
		Assert.Equal("icon_coin_l", info.RewardIcon.spriteName);
		Assert.Equal("60", info.RewardValue.text);
		Assert.False(info.RewardButton.isEnabled);
		// The disabled reward button is wired to onButtonReward and clicked anyway; nothing may be
		// paid and the button must stay active.
		var reward = (UIButtonMessage)info.RewardButton.gameObject.AddComponent(typeof(UIButtonMessage));
		reward.target = info.gameObject;
		reward.functionName = "onButtonReward";
		info.RewardButton.SendMessage("OnClick");
		Assert.Equal(0, ConstInstance.playerCoin + ConstInstance.playerCash);
		Assert.True(info.RewardButton.gameObject.activeSelf);
		// Opening the panel turns the other UI camera off, and closing it turns it back on.
		Assert.False(info.otherUI[0].enabled);
		info.onButtonClose();
		Assert.True(info.otherUI[0].enabled);
	}

	[Fact]
	public void Progress_is_capped_at_the_target_and_a_done_campaign_item_names_its_stage_count_and_shows_its_icon()
	{
		SafeHouseItemInfo info = InfoPanel(out _);
		// A count of 40 is above booty item 0's target, so the bar must stop at the full 300.
		ConstInstance.SafeHouseItems[1][0 * 2 + 1] = 40;
		info.setLayout(1, 0);
		Assert.Equal(300, info.Progress_f.width);

		// A claimable campaign item 2 describes all stages of area 3, counted from
		// CampaignLevelData[3]. It shows the progress icon in place of the value text, a full bar
		// and an enabled reward button.
		ConstInstance.SafeHouseItems[0][2 * 2] = (int)SafeHouseItemState.RewardOK;
		info.setLayout(0, 2);
		Assert.Equal("Clear all [FF0000]" + ConstInstance.CampaignLevelData[3].Length + "[-] stages of area 3.", info.ItemInfo.text);
		Assert.True(info.ProgressIcon.gameObject.activeSelf);
		Assert.False(info.ProgressValue.gameObject.activeSelf);
		Assert.Equal(300, info.Progress_f.width);
		Assert.True(info.RewardButton.isEnabled);
	}

	[Fact]
	public void Claiming_a_reward_pays_coins_or_cash_finishes_it_and_submits_the_total()
	{
		SafeHouseItemInfo info = InfoPanel(out SafeHouseItemHandler handler);
		// Slots 0 and 2 are the states of booty items 0 and 1, so both are claimable.
		ConstInstance.SafeHouseItems[1][0] = (int)SafeHouseItemState.RewardOK;
		ConstInstance.SafeHouseItems[1][2] = (int)SafeHouseItemState.RewardOK;
		info.gameObject.SetActive(true);

		info.setLayout(1, 0);
		info.onButtonReward();
		info.setLayout(1, 1);
		info.onButtonReward();

		// Item 0 pays 20 coins and item 1 pays 40 cash. Each claim submits the running total, 50
		// then 150, under the safe house board. Each also logs one event named SafeHouseItem
		// category-index and closes the panel.
		Assert.Equal(20, ConstInstance.playerCoin);
		Assert.Equal(40, ConstInstance.playerCash);
		Assert.Equal((int)SafeHouseItemState.RewardFinish, ConstInstance.SafeHouseItems[1][0]);
		Assert.Equal("150", handler.totalScore.text);
		Assert.Equal(new[] { 50, 150 }, Leaderboard.scores.Select(s => s.Value));
		Assert.Equal(LevelData.LeaderBoard_ID_SafeHouse, Leaderboard.scores[0].Key);
		Assert.Equal(new[] { "SafeHouseItem 1-0", "SafeHouseItem 1-1" }, FlurryUtil.events);
		Assert.False(info.gameObject.activeSelf);
		// A finished item must hide its reward button when reopened.
		info.setLayout(1, 0);
		Assert.False(info.RewardButton.gameObject.activeSelf);
	}

	[Fact]
	public void A_stages_booty_and_cleared_stages_fill_the_tiles_items_a_tile_opens_its_info_and_a_claim_survives_a_restart()
	{
		// One SafeHouse1 pickup worth 5 during stage 1-0 must, once the stage is played out, leave
		// campaign item 0's count at 1 and booty item 0 claimable.
		GameControl gc = StartStage(1, 0);
		gc.hitItem(DropItem.SafeHouse1, null, 5);
		Assert.True(Program.Play(gc, 20000));
		Assert.Equal(1, ConstInstance.SafeHouseItems[0][1]);
		Assert.Equal((int)SafeHouseItemState.RewardOK, ConstInstance.SafeHouseItems[1][0]);

		StandIn.Reset();
		Stage.CreateConstInstance();
		SafeHouseItemInfo info = InfoPanel(out SafeHouseItemHandler handler);
		handler.itemInfo = info;
		handler.itemFocus = Widget<UISprite>("Focus");
		// All fifteen tiles start as type 0, index 0, and the handler reassigns them on the first
		// frame. Tile 7 must become the eighth campaign item and tile 8 the first booty item.
		handler.items = Enumerable.Range(0, 15).Select(i =>
		{
			SafeHouseItem tile = Tile(0, 0, null);
			((UIButtonMessage)tile.gameObject.AddComponent(typeof(UIButtonMessage))).functionName = "OnButtonItem";
			return tile;
		}).ToArray();
		StandIn.PlayFrame();
		Assert.Equal("campaign_item_8", handler.items[7].itemSprite.spriteName);
		Assert.Equal("booty_item_1", handler.items[8].itemSprite.spriteName);
		Assert.False(handler.items[8].isLocked());

		// Clicking tile 8 goes through OnButtonItem and must open the info panel on Booty 1 with
		// its claim enabled.
		handler.items[8].SendMessage("OnClick");
		Assert.True(info.gameObject.activeSelf);
		Assert.Equal("Booty 1", info.ItemName.text);
		Assert.True(info.RewardButton.isEnabled);
		info.onButtonReward();
		int coin = ConstInstance.playerCoin;
		Assert.True(coin > 0);

		StandIn.Reset();
		// Zeroing the in-memory state before the rebuild means the finished state and coins
		// checked afterwards can only have come back from storage.
		ConstInstance.SafeHouseItems[1][0] = ConstInstance.playerCoin = 0;
		Stage.CreateConstInstance();
		Assert.Equal((int)SafeHouseItemState.RewardFinish, ConstInstance.SafeHouseItems[1][0]);
		Assert.Equal(coin, ConstInstance.playerCoin);
	}

	[Fact]
	public void The_help_panel_shows_its_lines_on_top_and_hides_the_item_info()
	{
		var help = Add<SafeHouseHelpInfo>("Help");
		help.title = Widget<UILabel>("Title");
		help.info1 = Widget<UILabel>("1");
		help.info2 = Widget<UILabel>("2");
		help.info3 = Widget<UILabel>("3");
		// Color.yellow is rendered as [FFEB04] in the highlighted title.
		help.hightlightColor = Color.yellow;
		help.animationObject = new GameObject("Panel");
		help.safeHouseItemInfo = InfoPanel(out _);
		// The help panel shares the info panel's other UI, and the info panel is left open so
		// showing help must close it.
		help.otherUI = help.safeHouseItemInfo.otherUI;
		help.safeHouseItemInfo.gameObject.SetActive(true);
		StandIn.PlayFrame();

		help.onButtonShow();
		Assert.Equal("[FFEB04]Safe House[-]", help.title.text);
		Assert.Equal(LevelData.SafeHouseHelpString[0][3], help.info3.text);
		Assert.True(help.animationObject.activeSelf);
		Assert.False(help.otherUI[0].enabled);
		Assert.False(help.safeHouseItemInfo.gameObject.activeSelf);

		help.onButtonClose();
		Assert.False(help.animationObject.activeSelf);
		Assert.True(help.otherUI[0].enabled);
	}

	[Fact]
	public void The_wallet_and_progress_are_saved_and_read_back_when_the_game_starts_again()
	{
		ConstInstance.updatePlayerCoin(120);
		ConstInstance.updatePlayerCash(30);
		ConstInstance.SafeHouseItems[1][4] = (int)SafeHouseItemState.RewardFinish;
		ConstInstance.missionEventAct[9] = 4;
		// writeFile stores the wallet, the item state and the mission counter. Memory is then
		// cleared, with missionEventAct replaced by a fresh array. Only the reload in
		// CreateConstInstance can restore them.
		ConstInstance.writeFile();

		ConstInstance.playerCoin = ConstInstance.playerCash = 0;
		ConstInstance.SafeHouseItems[1][4] = 0;
		ConstInstance.missionEventAct = new int[16];
		Stage.CreateConstInstance();

		Assert.Equal(120, ConstInstance.playerCoin);
		Assert.Equal(30, ConstInstance.playerCash);
		Assert.Equal((int)SafeHouseItemState.RewardFinish, ConstInstance.SafeHouseItems[1][4]);
		Assert.Equal(4, ConstInstance.missionEventAct[9]);
	}
}
