/*
 * Holds range targets, with room for four by default.
 */
using UnityEngine;

public class RangeObjects : MonoBehaviour {
	public RangeTarget[] rangeTargets = new RangeTarget[4];
}
