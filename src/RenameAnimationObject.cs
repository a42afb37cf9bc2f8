using UnityEngine;

/// this's for 3DModel export by 3ds max
/// 3ds MAX bug:They dont export animation name, only the model name
[System.Serializable]
public class RenameAnimationObject : MonoBehaviour {
	
	/// <summary>
	/// Run from the component's context menu in the editor.
	/// </summary>
	[ContextMenu("RenameByAnimationClip")]
	public virtual void RenameByAnimationClip()
	{
		Component[] animations = null;
		
		animations = GetComponentsInChildren(typeof(Animation));
		

		for(int i=0, m=animations.Length; i < m; ++i)
        {
            Animation uaa = (Animation)animations[i];
            // Names each Animation's object after its default clip; throws if a clip is
            // unassigned. Inactive children are not included.
            uaa.gameObject.name = uaa.clip.name;
        }
    }
}
