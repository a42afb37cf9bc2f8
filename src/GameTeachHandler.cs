using System;
using UnityEngine;
using Paladin.Util;

/// <summary>
/// The tutorial of the teaching levels: each step shows its page and pauses the game until a
/// touch or the back key closes it, which moves on to the next step.
/// </summary>
[Serializable]
public class GameTeachHandler : MonoBehaviour
{
	public GameObject teachPanel;
	public UILabel teachText;
	public bool isShow;
	int teachStep;
	int teachSubLevel;

	public virtual int getTeachStep() { return teachStep; }

	public virtual void showGameTeach(bool show, int subLevel, int step)
	{
		isShow = show;
		teachSubLevel = subLevel;
		if (teachPanel) NGUITools.SetActive(teachPanel, show);
		if (teachText) teachText.text = "Teach " + subLevel + "-" + step;
		if (ConstInstance.gameControl) ConstInstance.gameControl.setPause(show);
	}

	public virtual void Update()
	{
		if (!isShow || (Input.touchCount == 0 && !Utility.onBack_check())) return;
		teachStep++;
		showGameTeach(false, teachSubLevel, teachStep);
	}
}
