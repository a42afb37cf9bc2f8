/*
 * Shows or hides the free gift page and, when shown, fills its title, info text and icons from the
 * reward array and gift state held in ConstInstance; the reward button closes the page through the
 * main menu handler.
 */
using UnityEngine;

[System.Serializable]
public class FreeGiftHandler : MonoBehaviour
{
  public MainMenuHandler mainMenuHandler;
  public UILabel textTitle;
  public UILabel textInfo;
  public UISprite icon_gun;
  public UISprite icon_mercenary;
  public UISprite icon_flare;
  private bool isFreeGiftPage;
  public Color infoColor;
  public virtual void Start() {}
  public virtual void showPage(bool isShow)
  {
    NGUITools.SetActive(gameObject, isShow);
    if (isShow)
    {
      // Only the first positive entry, checked in the order 0, 1, 2, decides the page, so the
      // array needs three elements whenever the first two are zero.
      int[] rewardInfo = ConstInstance.getFreeGiftRewardInfo();
      string itemName = null;
      // This hex string from infoColor goes into every text lookup below.
      string str = HexConverter.RGBToHex(this.infoColor);
      textTitle.text = LevelData.getFreeGiftString(0, string.Empty, str);
      if (rewardInfo[0] > 0)
      {
        // If element 0 is positive but freeGiftState is neither 1 nor 2, textInfo and the icons
        // keep their previous values.
        if (ConstInstance.freeGiftState == 1)
        {
          itemName = ConstInstance.getLevelDataItemName(ConstInstance.freeGiftWeaponKind, ConstInstance.freeGiftWeaponIndex);
          icon_gun.gameObject.SetActive(true);
          icon_mercenary.gameObject.SetActive(false);
          textInfo.text = LevelData.getFreeGiftString(1, itemName, str);
          icon_flare.SetDimensions(256, 256);
        }
        else if (ConstInstance.freeGiftState == 2)
        {
          itemName = ConstInstance.getLevelDataItemName(3, ConstInstance.freeGiftMercenaryIndex);
          icon_gun.gameObject.SetActive(false);
          icon_mercenary.gameObject.SetActive(true);
          textInfo.text = LevelData.getFreeGiftString(2, itemName, str);
          icon_flare.SetDimensions(300, 300);
        }
      }
      else if (rewardInfo[1] > 0)
      {
        // The gun sprite slot is reused for the cash image and resized to that image's pixel size.
        icon_gun.spriteName = "gift_cash";
        icon_gun.MakePixelPerfect();
        icon_mercenary.gameObject.SetActive(false);
        textInfo.text = LevelData.getFreeGiftString(3, rewardInfo[1].ToString(), str);
        icon_flare.SetDimensions(210, 210);
      }
      else if (rewardInfo[2] > 0)
      {
        icon_gun.spriteName = "gift_cash";
        icon_gun.MakePixelPerfect();
        icon_mercenary.gameObject.SetActive(false);
        textInfo.text = LevelData.getFreeGiftString(4, rewardInfo[2].ToString(), str);
        icon_flare.SetDimensions(210, 210);
      }
    }
  }
  public virtual void OnButtonFreeGiftReward(GameObject gameObject)
  {
    if (Debug.isDebugBuild) Debug.Log("FreeGiftHandler OnButtonFreeGiftGet()");
    ConstInstance.PlaySound(6);
    // The main menu is told the page is closing before this object is deactivated.
    mainMenuHandler.freeGiftPageShow(false);
    NGUITools.SetActive(this.gameObject, false);
  }
}
