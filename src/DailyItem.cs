/*
 * Fills one daily-gift row from an int array: element 0 sets the day text, element 1 picks the
 * icon (nonzero gives diamond, zero gives cash), element 2 sets the amount.
 */
using System;
using UnityEngine;

[Serializable]
public class DailyItem : MonoBehaviour
{

	public UILabel day;
	public UISprite icon;
	public UILabel amount;

	public virtual void setProperty(int[] dailyItem)
	{
		day.text = LevelData.getDailyGiftDayString(dailyItem[0]);
		icon.spriteName = ((dailyItem[1] != 0) ? "gift_diamond" : "gift_cash");
		amount.text = string.Empty + dailyItem[2];
	}
}
