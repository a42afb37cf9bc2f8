using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays effects: a pooled kind keeps at most maxPerKind at once (the oldest goes), any other
/// effect plays its particle systems and is removed after effectTime seconds.
/// </summary>
public class EffectAmountManager
{
	public static int maxPerKind = 5;
	public static float effectTime = 2f;
	static readonly Dictionary<int, List<GameObject>> pools = new Dictionary<int, List<GameObject>>();

	public static void addObject(int kind, GameObject prefab, Vector3 position, Quaternion rotation)
	{
		if (!pools.TryGetValue(kind, out List<GameObject> pool)) pools[kind] = pool = new List<GameObject>();
		pool.RemoveAll(e => !e);
		if (pool.Count >= maxPerKind)
		{
			Object.Destroy(pool[0]);
			pool.RemoveAt(0);
		}
		pool.Add(playParticle(prefab, position, rotation));
	}

	public static void playParticleSystem(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		Object.Destroy(playParticle(prefab, position, rotation), effectTime);
	}

	static GameObject playParticle(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		GameObject effect = (GameObject)Object.Instantiate(prefab, position, rotation);
		foreach (ParticleSystem ps in effect.GetComponentsInChildren<ParticleSystem>()) ps.Play();
		return effect;
	}
}
