/// <summary>
/// Two effect levels, Low (0) and High (1).
/// </summary>
public enum Effect_Level
{
	Low,
	High
}
