using System;
using UnityEngine;

/// <summary>
/// The safe house's tiles, each given its item, the item info a tile opens, and the score: the
/// total of the finished items' scores.
/// </summary>
[Serializable]
public class SafeHouseItemHandler : MonoBehaviour
{
	public UILabel totalScore;
	/// <summary>The tiles: the campaign items (type 0), then the booty items (type 1).</summary>
	public SafeHouseItem[] items = new SafeHouseItem[0];
	public UISprite itemFocus;
	public SafeHouseItemInfo itemInfo;

	public virtual void Start()
	{
		int type = 0, index = 0;
		foreach (SafeHouseItem item in items)
		{
			if (index == LevelData.SafeHouseItemData[type].Length)
			{
				type++;
				index = 0;
			}
			item.setItemType(type);
			item.setItemIndex(index++);
			item.setFocus(itemFocus);
			item.setButtonMessageTarget(gameObject);
			item.setItemSprite();
		}
		updateScore();
	}

	/// <summary>A tile's click opens the item info laid out for that tile.</summary>
	public virtual void OnButtonItem(GameObject tile)
	{
		itemInfo.gameObject.SetActive(true);
		itemInfo.setLayout(tile.GetComponent<SafeHouseItem>());
	}

	/// <summary>Shows the score and the tiles' states, and saves them (a claim is saved here).</summary>
	public virtual void updateScore()
	{
		if (totalScore) totalScore.text = string.Empty + ConstInstance.getSafeHouseTotalScore();
		foreach (SafeHouseItem item in items) item.setItemStatus();
		ConstInstance.writeFile();
	}
}
