using UnityEngine;

/// <summary>
/// Makes an NPC's dead body from its live model: a copy without its AI, HP and animation scripts.
/// </summary>
public class ModelRagdoll
{
	public static GameObject createDeadBody(GameObject model, string name)
	{
		GameObject body = (GameObject)Object.Instantiate(model);
		foreach (System.Type script in new System.Type[] { typeof(AI_Base), typeof(AIAnimation), typeof(ModelHP) })
			foreach (Component c in body.GetComponentsInChildren(script)) Object.Destroy(c);
		body.name = name;
		body.SetActive(false);
		return body;
	}
}
