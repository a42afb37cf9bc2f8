/// <summary>
/// The option page layouts: the full game page or the small one.
/// </summary>
public enum OptionMode
{
	GamePage1,
	SmallGamePage1
}
