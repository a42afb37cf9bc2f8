using System;
using UnityEngine;

/// <summary>
/// The mission tips shown while a stage loads; they hide themselves after showTime seconds.
/// </summary>
[Serializable]
public class MissionTipsHandler : MonoBehaviour
{
	public GameObject tipsPanel;
	public float showTime = 2f;
	public bool isShow;
	float shownFor;

	public virtual void showMissionTips(bool show)
	{
		isShow = show;
		shownFor = 0;
		if (tipsPanel) NGUITools.SetActive(tipsPanel, show);
	}

	public virtual void Update()
	{
		if (!isShow) return;
		shownFor += Time.deltaTime;
		if (shownFor >= showTime) showMissionTips(false);
	}
}
