/*
 * Spawns the training camera prefabs when the component wakes. Each prefab_common entry is
 * resolved through ConstInstance.GetResourceName, prefixed with prefab_path, loaded from Resources
 * and instantiated.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TrainingLevelResourceLoader : MonoBehaviour
{
    [NonSerialized]
    public static string prefab_path = "Prefab/";
    private string[] prefab_common;

    /// <summary>
    /// Filled in the constructor so the list is ready before Awake reads it.
    /// </summary>
    public TrainingLevelResourceLoader() {
        prefab_common = new string[]{ "Scenes/GameLevel/CameraPrefabs_Trainning" };
    }

    public virtual void Awake() {
        for (int i = 0; i < prefab_common.Length; i++) {
            string item = ConstInstance.GetResourceName(prefab_common[i]);
            if (Debug.isDebugBuild) Debug.Log("prefab_common=" + item);
            UnityEngine.Object.Instantiate(Resources.Load(prefab_path + item));
        }
    }
}
