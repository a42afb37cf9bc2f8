/// <summary>
/// REVIVE_NONE: no revive has been asked in this game yet.
/// </summary>
public enum REVIVE_STATE
{
	REVIVE_NONE,
	REVIVE_ASK,
	REVIVE_READY,
	REVIVE_FAIL,
	REVIVE_SKIP
}
