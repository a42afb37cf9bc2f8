/*
 * Destroys its own GameObject removeTime seconds after Start.
 */
using UnityEngine;

[System.Serializable]
public class RemoverMyObject : MonoBehaviour {
	public float removeTime = 3;

	public virtual void Start () {
		Destroy(this.gameObject, removeTime);
	}
}
