

/*
 * Fills a detail panel for one safe-house item from the LevelData string tables and the saved
 * ConstInstance.SafeHouseItems array, then lets the player claim that item's reward. setLayout
 * must run before onButtonReward, because it stores the type and item indices that the reward step
 * reads. Claiming pays coin or cash, marks the item finished, refreshes the handler's score,
 * submits the total to the leaderboard and closes the panel. While the panel is enabled, the
 * cameras listed in otherUI are switched off so that only this panel takes input.
 */
using UnityEngine;

[System.Serializable]
public class SafeHouseItemInfo : MonoBehaviour{

	public SafeHouseItemHandler itemHandler; 
	
	public UILabel ItemName;
	public UILabel ItemInfo;
	
	public UILabel ProgressName; 
	public UILabel ProgressValue;
	
	public UISprite Progress_f;
	public UISprite Progress_b;
	public UISprite ProgressIcon;
	public UISprite ItemIcon;
	
	public UILabel ScoreName;
	public UILabel ScoreValue;
	
	public UILabel RewardName;
	public UILabel RewardValue;
	public UISprite RewardIcon;
	
	public UIButton RewardButton;
	
	public HexConverter hexConverter;
	
	public Color targetValueColor;
	public Color currentValueColor;
	
	public UICamera[] otherUI;

	/// <summary>
	/// Set by setLayout and reused by onButtonReward to index the same item's data.
	/// </summary>
	private int typeIndex;
	private int itemIndex;
	
	/// <summary>
	/// onButtonReward clears this so that the close it triggers skips the click sound after the
	/// reward sound; onButtonClose sets it back to true.
	/// </summary>
	public bool isCanPlaySound = true;

	
	
	
	public virtual void setLayout(SafeHouseItem safeHouseItem){
		setLayout(safeHouseItem.getItemType(), safeHouseItem.getItemIndex());
	}
	
	public virtual void setLayout(int _typeIndex, int _itemIndex){
		if (Debug.isDebugBuild) Debug.Log("SafeHouseItemInfo setLayout()");
	
	
		typeIndex = _typeIndex;
		itemIndex = _itemIndex;
		
		ItemName.text = LevelData.SafeHouseString[ConstInstance.buildLocal][typeIndex][itemIndex][0];
		
		string targetValueColorHex = HexConverter.RGBToHex(targetValueColor);
		
		ItemInfo.pivot = UIWidget.Pivot.Center;
		ItemInfo.text = LevelData.getSafeHouseItemInfo(typeIndex, itemIndex, targetValueColorHex);
		ItemInfo.pivot = UIWidget.Pivot.Left;
		
		
		ProgressName.text = LevelData.SafeHouseCommonString[ConstInstance.buildLocal][0];
		
		string currentValueColorHex = HexConverter.RGBToHex(currentValueColor);
		
		// SafeHouseItems keeps two ints per item, the state at itemIndex*2 and the progress count
		// at itemIndex*2+1, so item 3 uses slots 6 and 7.
		int progressCurrentVlue = ConstInstance.SafeHouseItems[typeIndex][itemIndex*2+1];
		// For type 0 the target is the length of campaign level entry itemIndex+1; other types
		// parse column 1 of the item data.
		int progressTargetVlue = typeIndex == 0? ConstInstance.CampaignLevelData[itemIndex+1].Length: int.Parse(LevelData.SafeHouseItemData[typeIndex][itemIndex][1]);

		
		// Type 0 items whose stored state is nonzero show an icon instead of the numeric count.
		bool isProcessIcon = (typeIndex == 0 && ConstInstance.SafeHouseItems[typeIndex][itemIndex*2] != 0) ;
		
		
		ProgressIcon.gameObject.SetActive(isProcessIcon);
		ProgressValue.gameObject.SetActive(!isProcessIcon);
		
		bool isimageValue = (typeIndex == 1 && itemIndex < LevelData.DropItemSafeHouseKindNum);
		
		if (isimageValue){
		
			ItemIcon.spriteName = LevelData.bootyItemSpritePrefix + (itemIndex+1);
		}
		
		ItemIcon.gameObject.SetActive(isimageValue);
		
		UIAnchor uiAnchor = ProgressValue.GetComponent("UIAnchor") as UIAnchor;

		uiAnchor.container = isimageValue ? ItemIcon.gameObject : Progress_b.gameObject;
		
		
		// When the icon is shown, progress is set equal to the target so the bar is drawn full.
		if (isProcessIcon) progressCurrentVlue = progressTargetVlue;
		else ProgressValue.text = "[" + currentValueColorHex + "]" + progressCurrentVlue + "[-]" + "/" + "[" + targetValueColorHex + "]" + progressTargetVlue + "[-]";
		
		
		Progress_f.gameObject.SetActive(progressCurrentVlue != 0);
		
		// Progress is clamped to the target and the width uses integer math: with a back bar 200
		// wide, progress 3 of 4 gives 200*3/4 = 150.
		if (progressCurrentVlue != 0) Progress_f.width = Progress_b.width*Mathf.Min(progressCurrentVlue, progressTargetVlue)/progressTargetVlue;
		
		
		
		ScoreName.text = LevelData.SafeHouseCommonString[ConstInstance.buildLocal][1];
		ScoreValue.text = LevelData.SafeHouseItemData[typeIndex][itemIndex][2];
		
		RewardName.text = LevelData.SafeHouseCommonString[ConstInstance.buildLocal][2];
		// Column 3 selects the currency, where "1" means coin and any other value means cash;
		// column 4 holds the amount.
		RewardIcon.spriteName = LevelData.SafeHouseItemData[typeIndex][itemIndex][3] == "1" ? "icon_coin_l" : "icon_cash_l";
		RewardValue.text =  LevelData.SafeHouseItemData[typeIndex][itemIndex][4];
		
		// The button can be clicked only in the RewardOK state, and it is hidden once RewardFinish
		// is stored.
		RewardButton.isEnabled = ConstInstance.SafeHouseItems[typeIndex][itemIndex*2] == (int)SafeHouseItemState.RewardOK;
		RewardButton.gameObject.SetActive(ConstInstance.SafeHouseItems[typeIndex][itemIndex*2] != (int)SafeHouseItemState.RewardFinish );
		
		
	}
	
	
	
	public virtual void onButtonClose(){
	
		if (isCanPlaySound) ConstInstance.PlaySound(ConstInstance.Sound.ButtonClick);
		isCanPlaySound = true;
		if (Debug.isDebugBuild) Debug.Log("SafeHouseItemInfo onButtonClose()");
		gameObject.SetActive(false);
	}
	
	public virtual void onButtonReward(){
		ConstInstance.PlaySound(ConstInstance.Sound.ItemGet);
		if (Debug.isDebugBuild) Debug.Log("SafeHouseItemInfo onButtonReward()");
		RewardButton.gameObject.SetActive(false);
		
		isCanPlaySound = false;
		
		// The amount is parsed from the same column that setLayout shows as text.
		int rewardValue = int.Parse(LevelData.SafeHouseItemData[typeIndex][itemIndex][4]);
		
		if (LevelData.SafeHouseItemData[typeIndex][itemIndex][3] == "1") ConstInstance.updatePlayerCoin(rewardValue);
		else ConstInstance.updatePlayerCash(rewardValue);
		
		// Storing RewardFinish keeps the button hidden on later setLayout calls for this item.
		ConstInstance.SafeHouseItems[typeIndex][itemIndex*2] = (int)SafeHouseItemState.RewardFinish;
		
		
		itemHandler.updateScore();
		
		ConstInstance.SubmitScore(LevelData.LeaderBoard_ID_SafeHouse, ConstInstance.getSafeHouseTotalScore(), false);
		
		FlurryUtil.FlurrySafeHouseItem(typeIndex, itemIndex);
		
		
		onButtonClose();
	}
	
	
	/// <summary>
	/// When onTop is true, every non-null camera in otherUI is disabled, and false enables them
	/// again; a null array is ignored.
	/// </summary>
	public virtual void setTopUI(bool onTop){
		if (otherUI != null){
			for (int i = 0; i < otherUI.Length; i++) if (otherUI[i]) otherUI[i].enabled = !onTop;
		}
	}
	
	
	
	/// <summary>
	/// Together with OnDisable, this keeps the other cameras off for exactly as long as the panel
	/// is active.
	/// </summary>
	public virtual void OnEnable() {
		if (Debug.isDebugBuild) Debug.Log("SafeHouseItemInfo OnEnable()");
		setTopUI(true);
	}
	
	public virtual void OnDisable() {
		if (Debug.isDebugBuild)Debug.Log("SafeHouseItemInfo OnDisable()");
		setTopUI(false);
	}
}
