/*
 * Records the god-mode flag and shows or hides its effect when one is assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class GodModeScript : MonoBehaviour
{
	public GameObject effect;
	public bool isOn;

	public virtual void setOnOffEffect(bool on)
	{
		isOn = on;
		if (effect) effect.SetActive(on);
	}
}
