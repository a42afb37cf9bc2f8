using System;
using UnityEngine;

/// <summary>
/// The main menu; it knows whether its free gift page is showing.
/// </summary>
[Serializable]
public class MainMenuHandler : MonoBehaviour
{
	public GameObject freeGiftButton;
	public bool isFreeGiftPage;

	/// <summary>While the free gift page shows, the menu's gift button hides.</summary>
	public virtual void freeGiftPageShow(bool show)
	{
		isFreeGiftPage = show;
		if (freeGiftButton) freeGiftButton.SetActive(!show);
	}
}
