/// <summary>
/// Right is 0 and Left is 1, set explicitly.
/// </summary>
public enum MoveDirection
{
	Right = 0,
	Left = 1
}
