/// <summary>
/// Pooled effect kinds; Max means the effect is not pooled.
/// </summary>
public enum EFFECTKIND
{
	Blood,
	Max
}
