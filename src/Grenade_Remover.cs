using System;
using UnityEngine;

/// <summary>
/// The air-strike bomb: it falls with its rigidbody's velocity and after fuseTime seconds
/// explodes, damaging every NPC on the Enemy layer: ground enemies by the bomb damage, flying ones
/// by the enemy damage, bosses by the boss damage (or their own bomb damage, ModelHP.enemyDamage).
/// </summary>
[Serializable]
public class Grenade_Remover : MonoBehaviour
{
	public float fuseTime = 1f;
	public int bombDamage = 100;
	public int bombEnemyDamage = 100;
	public int bombBossDamage;
	float passed;

	public virtual void SetbombDamage(int damage) { bombDamage = damage; }

	public virtual void SetbombEnemyDamage(int damage) { bombEnemyDamage = damage; }

	public virtual void setBombBossDamage(int damage) { bombBossDamage = damage; }

	public virtual void Update()
	{
		Rigidbody body = GetComponent<Rigidbody>();
		if (body) transform.position += body.velocity * Time.deltaTime;
		passed += Time.deltaTime;
		if (passed < fuseTime) return;
		int enemyLayer = LayerMask.NameToLayer("Enemy");
		foreach (ModelHP target in FindObjectsOfType(typeof(ModelHP)))
		{
			if (target.getHP() <= 0 || target.gameObject.layer != enemyLayer) continue;
			bool flying = target.GetComponent<AI_HELICOPTER_BASE>() || target.GetComponent<AI_QUADCOPTER_BASE>();
			float damage = target.isBoss ? (bombBossDamage > 0 ? bombBossDamage : target.enemyDamage) : flying ? bombEnemyDamage : bombDamage;
			target.applyDamage(damage, false, HurtKind.Grenade, 100f, 0f, transform.position, true);
		}
		Destroy(gameObject);
	}
}
