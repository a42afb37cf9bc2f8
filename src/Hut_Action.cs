/// <summary>
/// Two hut actions with the fixed values 0 and 1.
/// </summary>
public enum Hut_Action
{
	Drunk = 0,
	Gavin = 1
}
