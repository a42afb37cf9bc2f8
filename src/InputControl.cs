using System;
using UnityEngine;

/// <summary>
/// The stage's touch input: aiming and the weapon buttons, paused while menus show.
/// Weapon mode 0 is the primary weapon, 1 the secondary.
/// </summary>
[Serializable]
public class InputControl : MonoBehaviour
{
	public UILabel[] bulletText = new UILabel[0];
	public bool isPause = true;
	public bool isAiming;
	int weaponMode;

	public virtual void Pause() { isPause = true; isAiming = false; }

	public virtual void Resume() { isPause = false; }

	public virtual void ResumeAim() { isAiming = true; }

	public virtual void checkWeaponMode()
	{
		weaponMode = ConstInstance.useSecondaryWeapon ? 1 : 0;
	}

	/// <summary>Shows every supply count; refill fills the slots first.</summary>
	public virtual void checkBullet(bool refill)
	{
		for (int i = 0; i < 3; i++)
		{
			if (refill) ConstInstance.gameControl.playerInfo.addSupplyBullet(i);
			updateBulletText(i);
		}
	}

	public virtual int getWeaponMode() { return weaponMode; }

	public virtual void updateBulletText(int slot)
	{
		if (slot < bulletText.Length && bulletText[slot]) bulletText[slot].text = string.Empty + ConstInstance.gameControl.playerInfo.supply[slot];
	}
}
