/*
 * A level button that writes its sub-level index into the shared ConstInstance state, then fades
 * into the scene that LevelResourceLoader.getLevelName returns.
 */
using System;
using UnityEngine;

[Serializable]
public class GameLevelSelect : MonoBehaviour
{

    public int subLevelIndex = 0;

    public virtual void LoadLevel()
    {
        ConstInstance.subLevelSelectIndex = subLevelIndex;
        if (Debug.isDebugBuild) Debug.Log(" GameLevelSelect LoadLevel() ConstInstance.subLevelSelectIndex = " + ConstInstance.subLevelSelectIndex);
        ConstInstance.instance.levelLoadFade.FadeAndLoadLevel(LevelResourceLoader.getLevelName());
    }
}
