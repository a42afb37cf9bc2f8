using System;
using UnityEngine;

/// <summary>
/// An NPC model's body: its skins (modelObj, one shown: index), its weapons and its animator.
/// </summary>
[Serializable]
public class ModelBodyAnimator : MonoBehaviour
{
	public bool isRandomSkin;
	public GameObject[] modelObj = new GameObject[0];
	public int index;
	public int skinIndex, bodyIndex, animatorIndex;
	public string weaponPath, weaponName1, weaponName2;

	public virtual void Start()
	{
		for (int i = 0; i < modelObj.Length; i++) if (modelObj[i]) modelObj[i].SetActive(i == index);
	}

	public virtual void setLayer(LayerMask layer)
	{
		foreach (Transform t in GetComponentsInChildren<Transform>()) t.gameObject.layer = layer;
	}

	public virtual void SetModelIndex(int skin, int body, int animatorIdx)
	{
		skinIndex = skin;
		bodyIndex = body;
		animatorIndex = animatorIdx;
	}

	/// <summary>Puts the named weapons (Resources under the path) into the model's hands; an empty name is no weapon.</summary>
	public virtual void SetWeaponName(string path, string weapon1, string weapon2)
	{
		weaponPath = path;
		weaponName1 = weapon1;
		weaponName2 = weapon2;
		foreach (string weapon in new string[] { weapon1, weapon2 })
		{
			UnityEngine.Object prefab = weapon == string.Empty ? null : Resources.Load(path + weapon);
			if (prefab) ((GameObject)Instantiate(prefab)).transform.parent = transform;
		}
	}

	public virtual void setAnimatorController(RuntimeAnimatorController controller)
	{
		Animator animator = GetComponent<Animator>();
		if (animator) animator.runtimeAnimatorController = controller;
	}
}
