using UnityEngine;

/// <summary>
/// A flying NPC's path: a path clip played at a speed, carrying the NPC in a line from where the
/// path starts to where its kind leads (in from the nearer side, around its point, out, across the
/// screen, or down when it crashes), at the depth the NPC has. Clips are the blank path
/// placeholders of FlightPath.clips.
/// </summary>
public class FlightPath
{
	public const float ScreenEdge = 14f;
	public Vector3 start, end;
	public float progress = 1f;
	string kind;
	float duration = 1f;

	/// <summary>Path clips by group (0 in, 1 around per area, 2 out, 3 run, 4 crash) and side or area.</summary>
	public static AnimationClip[][][] clips()
	{
		var clips = new AnimationClip[5][][];
		for (int g = 0; g < clips.Length; g++)
		{
			clips[g] = new AnimationClip[g == 1 ? 3 : 2][];
			for (int v = 0; v < clips[g].Length; v++)
				clips[g][v] = new AnimationClip[] { new AnimationClip { name = "path_" + g + "_" + v, length = 2f } };
		}
		return clips;
	}

	public void set(Transform t, string kind, AnimationClip clip, float speed, Vector3 home)
	{
		this.kind = kind;
		start = t.position;
		float side = start.x <= 0 ? -1f : 1f;
		switch (kind)
		{
		case "MOVE_IN":
			start = new Vector3(side * ScreenEdge, home.y, start.z);
			t.position = start;
			end = new Vector3(home.x, home.y, start.z);
			break;
		case "MOVE_AROUND":
			end = new Vector3(home.x + Random.Range(-4f, 4f), home.y + Random.Range(-1f, 1f), start.z);
			break;
		case "MOVE_OUT":
			end = new Vector3(side * ScreenEdge, start.y + 3f, start.z);
			break;
		case "DIE":
			end = start + new Vector3(side * 2f, -12f, 0);
			break;
		default:
			end = new Vector3(-side * ScreenEdge, start.y, start.z);
			break;
		}
		duration = (clip != null ? clip.length : 1f) / Mathf.Max(speed, 0.01f);
		progress = 0f;
	}

	/// <summary>Whether x is on the screen's left or right half, where a flying NPC may fire.</summary>
	public static void attackable(float x, out bool left, out bool right)
	{
		left = x < 0 && x > -ScreenEdge / 2;
		right = x >= 0 && x < ScreenEdge / 2;
	}

	/// <summary>The screen area (0 left, 1 middle, 2 right) whose move-around paths fit, split at the Die_X limits.</summary>
	public static int area(float x, Vector2 dieX)
	{
		return x < dieX.y ? 0 : x > dieX.x ? 2 : 1;
	}

	/// <summary>Moves along the path; true once it has been played to its end.</summary>
	public bool move(Transform t)
	{
		// The pass clip's event: a boss's pass opens fire as it sets off.
		if (progress == 0f && kind == "RUNNING_ATTACK") t.SendMessage("start_Attack");
		progress = Mathf.Min(1f, progress + Time.deltaTime / duration);
		t.position = Vector3.Lerp(start, end, progress);
		return progress >= 1f;
	}
}
