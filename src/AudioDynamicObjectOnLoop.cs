using System;
using UnityEngine;

/// <summary>
/// A model's looping sound (a running engine); off for hunting prey.
/// </summary>
[Serializable]
public class AudioDynamicObjectOnLoop : MonoBehaviour
{
	public bool UseLoop = true;
}
