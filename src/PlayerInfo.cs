using System;

/// <summary>
/// The player's state during a stage: HP, supplies, kills, score, money and pickups.
/// Supply slots: 0 primary bullets, 1 secondary bullets, 2 grenades.
/// </summary>
[Serializable]
public class PlayerInfo
{
	public static int MAX_HP = 100;
	public float hp = MAX_HP;
	public int killCount;
	public int headShotCount;
	public int[] weaponKills = new int[3];
	public int currentFlashedKillCombo;
	public int killScore;
	public int killMoney;
	public int casualtyScore;
	public int casualtyMoney;
	public int casualtyCount;
	public int hitItemCount;
	public int[] safeHouseItem = new int[7];
	/// <summary>Slot 2 holds as many grenades as the equipped grenade's supply in the item table.</summary>
	public int[] maxSupply = { 30, 10, int.Parse(LevelData.ItemFullData[2][ConstInstance.getLevelDataEquipmentID(2)][LevelData.ITEM_SUBITEM_SUPPLY]) };
	public int[] supply;

	public PlayerInfo()
	{
		supply = (int[])maxSupply.Clone();
	}

	/// <summary>How many more times the level 1-0 help shows.</summary>
	public int showHelpCnt { get { return ConstInstance.helpShowCount; } }

	public void updateShowHelpCnt()
	{
		ConstInstance.helpShowCount--;
	}

	public void updateKill()
	{
		killCount++;
	}

	public void updateHP(int change)
	{
		hp = Math.Max(0, Math.Min(MAX_HP, hp + change));
	}

	/// <summary>Which supplies a drop may bring: the HP or a supply slot below its maximum.</summary>
	public bool[] checkSupplyInfo()
	{
		return new bool[] { hp < MAX_HP, supply[0] < maxSupply[0] || supply[1] < maxSupply[1], supply[2] < maxSupply[2] };
	}

	public void addSupplyBullet(int slot)
	{
		supply[slot] = maxSupply[slot];
	}

	/// <summary>
	/// The result screen's values: 0 kills, 1 head shots, 2 the mode's own value, 3 score,
	/// 4 money, 5 casualty score, 6 casualty money, 7 items picked up, 8 boss time left.
	/// </summary>
	public int[] getResult()
	{
		return new int[] { killCount, headShotCount, 0, killScore, killMoney, casualtyScore, casualtyMoney, hitItemCount, 0 };
	}
}
