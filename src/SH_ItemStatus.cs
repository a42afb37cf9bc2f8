/// <summary>
/// A safe-house item's stored state as the tiles read it; the same cell as SafeHouseItemState.
/// </summary>
public enum SH_ItemStatus
{
	Lock = 0,
	Own = 1,
	Finish = 2
}
