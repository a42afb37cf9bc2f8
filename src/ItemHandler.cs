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

	/// <summary>An item without a set kind is the drop item its object is named after ("Item_" + prefab).</summary>
	public virtual void Awake()
	{
		if (itemType != DropItem.None) return;
		int kind = Array.IndexOf(LevelData.Drop_Item_Prefab, transform.root.name.Replace("Item_", string.Empty));
		if (kind >= 0) itemType = (DropItem)kind;
	}

	public virtual void SetMoney(int _money) { money = _money; }

	public virtual int GetMoney() { return money; }

	public virtual void OnClick()
	{
		ConstInstance.gameControl.hitItem(itemType, gameObject, money);
	}
}
