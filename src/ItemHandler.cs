using System;
using UnityEngine;

/// <summary>
/// A dropped item on the ground; a touch picks it up through GameControl.hitItem.
/// </summary>
[Serializable]
public class ItemHandler : MonoBehaviour
{
	public DropItem itemType = DropItem.None;
	int money;

	public virtual void SetMoney(int _money) { money = _money; }

	public virtual int GetMoney() { return money; }

	public virtual void OnClick()
	{
		ConstInstance.gameControl.hitItem(itemType, gameObject, money);
	}
}
