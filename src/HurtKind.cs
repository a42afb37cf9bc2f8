/// <summary>
/// The source of damage: gun, grenade, or the stage.
/// </summary>
public enum HurtKind
{
	Gun,
	Grenade,
	Stage
}
