/*
 * At Start, swaps the particle prefab for its full or _low variant according to the effect level.
 * On destroy, it spawns that prefab at this object's position and then destroys the object after a
 * delay.
 */
using UnityEngine;

[System.Serializable]
public class DestroyScript : MonoBehaviour {
	public GameObject	object1Particle;
	public EFFECTKIND	effectKind = EFFECTKIND.Max;

	public virtual void loadDynamicResource() {
		Effect_Level GameEle = ConstInstance.getEffectLevel();
		// At High, a name containing _low has it removed and the plain prefab is loaded. At other
		// levels, a name without _low gets its _low prefab loaded instead.
		string LowStr = (GameEle != Effect_Level.High) ? string.Empty : "_low";
		string effectName = null;
		
		if(LowStr != string.Empty)
		{
			if(object1Particle)
			{
				effectName = object1Particle.name.Replace(LowStr, string.Empty);
				if(effectName != object1Particle.name)		object1Particle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + effectName);
			}
		}
		else
		{
			if(object1Particle)
			{
				effectName = object1Particle.name;
				if(!effectName.Contains("_low"))
					object1Particle = (GameObject)Resources.Load("Prefab/particles/WeaponEffect/" + effectName + "_low");
			}
		}
	}

	// Use this for initialization
	virtual public void Start () {
		loadDynamicResource();
	}

	public virtual void destroy(float delayTime)
	{
		if(object1Particle)
		{
			// EFFECTKIND.Max marks no kind, and the prefab is then played through
			// playParticleSystem. The rotation turns the prefab's forward axis to face up.
			if(effectKind != EFFECTKIND.Max)
				EffectAmountManager.addObject((int)effectKind, object1Particle, this.transform.position, Quaternion.FromToRotation(Vector3.forward, Vector3.up) );
			else
				EffectAmountManager.playParticleSystem(object1Particle, this.transform.position, Quaternion.FromToRotation(Vector3.forward, Vector3.up) );
		}
		GameObject.Destroy(this.gameObject, delayTime);
	}
}
