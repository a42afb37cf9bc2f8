using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class TrainingLevelResourceLoader : MonoBehaviour
{
    [NonSerialized]
    public static string prefab_path = "Prefab/";
    private string[] prefab_common;

    public TrainingLevelResourceLoader() {
        prefab_common = new string[]{ "Scenes/GameLevel/CameraPrefabs_Trainning" };
    }

    /// <summary>
    /// Awake places the training cameras as the scene starts.
    /// </summary>
    public virtual void Awake() {
        string item = null;
        for (int i = 0; i < Extensions.get_length(prefab_common); i++) {
            item = ConstInstance.GetResourceName(prefab_common[i]);
            if (Debug.isDebugBuild) Debug.Log(RuntimeServices.op_Addition("prefab_common=", item));
            // Paths are prefab_path plus the name from GetResourceName, not the raw entry.
            UnityEngine.Object.Instantiate(Resources.Load(RuntimeServices.op_Addition(prefab_path, item)));
        }
    }

    public virtual void Main() {}
}
