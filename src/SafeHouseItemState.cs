/// <summary>
/// A safe-house item's stored state as the reward reads it: locked, reward ready, reward taken.
/// </summary>
public enum SafeHouseItemState
{
	Lock = 0,
	RewardOK = 1,
	RewardFinish = 2
}
