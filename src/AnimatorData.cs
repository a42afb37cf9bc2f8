/// <summary>
/// The animator controllers by index (a weapon's animator index, or the hut's House).
/// </summary>
public class AnimatorData
{
	public static int Rifle = 0;
	public static int Shotgun = 1;
	public static int Pistol = 2;
	public static int ColtAnaconda = 3;
	public static int House = 4;
	static string[] names = { "Rifle", "Shotgun", "Pistol", "ColtAnaconda", "House" };

	/// <summary>The Resources path of the model's controller; empty (keep the prefab's) for an index below 0.</summary>
	public static string getAnimatorControllerPath(int index, string modelName)
	{
		return index < 0 ? string.Empty : "Animator/" + modelName + "_" + names[index];
	}
}
