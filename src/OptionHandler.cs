using System;
using UnityEngine;

/// <summary>
/// The options page; its display mode picks the page layout (the small in-game page in training).
/// </summary>
[Serializable]
public class OptionHandler : MonoBehaviour
{
	public GameObject optionPanel;
	public OptionMode displayMode;
	public bool isShow;

	public virtual void setDisplayMode(OptionMode mode) { displayMode = mode; }

	public virtual void showPage(bool show)
	{
		isShow = show;
		if (optionPanel) NGUITools.SetActive(optionPanel, show);
	}
}
