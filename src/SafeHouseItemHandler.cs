using System;
using UnityEngine;

/// <summary>
/// The safe house's tiles and its score: the total of the finished items' scores.
/// </summary>
[Serializable]
public class SafeHouseItemHandler : MonoBehaviour
{
	public UILabel totalScore;
	public SafeHouseItem[] items = new SafeHouseItem[0];

	public virtual void Start()
	{
		foreach (SafeHouseItem item in items)
		{
			item.setItemSprite();
			item.setItemStatus();
		}
		updateScore();
	}

	public virtual void updateScore()
	{
		if (totalScore) totalScore.text = string.Empty + ConstInstance.getSafeHouseTotalScore();
		foreach (SafeHouseItem item in items) item.setItemStatus();
	}
}
