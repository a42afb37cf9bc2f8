/*
 * Removes its own GameObject as soon as it wakes up, so this handler never stays in the scene.
 */
using UnityEngine;

public class MyWPStoreEventHandler : MonoBehaviour {
    
    public virtual void Awake() {
		Object.Destroy(this.gameObject);
	}
}
