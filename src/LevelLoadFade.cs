using System;
using UnityEngine;

/// <summary>
/// Fades the screen out for fadeTime real seconds, then loads the scene. ConstInstance.
/// isFadeLoadingLevel is set while it fades.
/// </summary>
[Serializable]
public class LevelLoadFade : MonoBehaviour
{
	public float fadeTime = 0.5f;
	public string levelName;
	public bool showLoading;
	float loadAt = -1f;

	public virtual void FadeAndLoadLevel(string name)
	{
		FadeAndLoadLevel(name, false);
	}

	public virtual void FadeAndLoadLevel(string name, bool _showLoading)
	{
		levelName = name;
		showLoading = _showLoading;
		ConstInstance.isFadeLoadingLevel = true;
		loadAt = Time.realtimeSinceStartup + fadeTime;
	}

	public virtual void Update()
	{
		if (loadAt < 0 || Time.realtimeSinceStartup < loadAt) return;
		loadAt = -1f;
		ConstInstance.isFadeLoadingLevel = false;
		Application.LoadLevel(levelName);
	}
}
