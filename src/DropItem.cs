/// <summary>
/// Drop items: 0..7 supply and power-up items, Cash, and the seven safe-house items.
/// </summary>
public enum DropItem
{
	Medic = 0,
	Ammo = 1,
	Grenade = 2,
	Scope = 3,
	SlowMotion = 4,
	Helmet = 5,
	WalkieTalkie = 6,
	Beverages = 7,
	Cash = 8,
	SafeHouse1 = 9,
	SafeHouse2 = 10,
	SafeHouse3 = 11,
	SafeHouse4 = 12,
	SafeHouse5 = 13,
	SafeHouse6 = 14,
	SafeHouse7 = 15,
	None = 16
}
