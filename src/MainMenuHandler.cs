using System;
using UnityEngine;

/// <summary>
/// The main menu; it knows whether its free gift page is showing and pays a cash free gift.
/// </summary>
[Serializable]
public class MainMenuHandler : MonoBehaviour
{
	public GameObject freeGiftButton;
	public bool isFreeGiftPage;

	/// <summary>
	/// While the free gift page shows, the menu's gift button hides. Closing the page pays a cash
	/// gift (states 3 and 4) once: the gift is cleared and saved.
	/// </summary>
	public virtual void freeGiftPageShow(bool show)
	{
		isFreeGiftPage = show;
		if (freeGiftButton) freeGiftButton.SetActive(!show);
		if (show || (ConstInstance.freeGiftState != 3 && ConstInstance.freeGiftState != 4)) return;
		ConstInstance.updatePlayerCash(ConstInstance.freeGiftAmount);
		ConstInstance.freeGiftState = 0;
		ConstInstance.writeFile();
	}
}
