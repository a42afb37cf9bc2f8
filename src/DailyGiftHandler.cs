using System;
using UnityEngine;

/// <summary>
/// The daily gift page: seven days of gifts, today's (the day count) marked; each day's gift is a
/// row of dailyGifts: {day, 0 cash or 1 diamond, amount}.
/// </summary>
[Serializable]
public class DailyGiftHandler : MonoBehaviour
{
	public DailyItem[] dailyItems = new DailyItem[0];
	public GameObject todayMark;
	public int dayCount;
	[NonSerialized]
	public static int[][] dailyGifts = new int[][]
	{
		new int[] { 1, 0, 100 }, new int[] { 2, 0, 200 }, new int[] { 3, 1, 1 }, new int[] { 4, 0, 300 },
		new int[] { 5, 0, 400 }, new int[] { 6, 1, 2 }, new int[] { 7, 1, 3 }
	};

	public virtual void setDayCount(int day)
	{
		dayCount = day;
	}

	/// <summary>The page's button: today's gift is paid (type 0 cash, otherwise coin), saved with the day, and the page closes.</summary>
	public virtual void OnButtonClose(GameObject button)
	{
		int[] gift = dailyGifts[dayCount - 1];
		if (gift[1] == 0) ConstInstance.updatePlayerCash(gift[2]);
		else ConstInstance.updatePlayerCoin(gift[2]);
		ConstInstance.writeFile();
		showPage(false);
	}

	public virtual void showPage(bool show)
	{
		NGUITools.SetActive(gameObject, show);
		if (!show) return;
		for (int i = 0; i < dailyItems.Length && i < dailyGifts.Length; i++) dailyItems[i].setProperty(dailyGifts[i]);
		if (todayMark && dayCount >= 1 && dayCount <= dailyItems.Length)
			todayMark.transform.position = dailyItems[dayCount - 1].transform.position;
	}
}
