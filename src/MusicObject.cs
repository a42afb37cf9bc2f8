/*
 * Records which music should play: the boss track or a numbered one, with its loop flag. Boss
 * music leaves currentMusic unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicObject : MonoBehaviour
{
	public int currentMusic = -1;
	public bool isBossMusic;
	public bool isLoop;

	public virtual void PlayBossMusic(bool loop)
	{
		isBossMusic = true;
		isLoop = loop;
	}

	public virtual void PlayMusic(int index, bool loop)
	{
		isBossMusic = false;
		currentMusic = index;
		isLoop = loop;
	}
}
