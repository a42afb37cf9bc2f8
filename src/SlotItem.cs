using System;
using UnityEngine;

/// <summary>
/// An item of a wrapped scroll list (a slot of the slot machine page).
/// </summary>
[Serializable]
public class SlotItem : MonoBehaviour
{
}
