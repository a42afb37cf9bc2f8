using System;
using UnityEngine;

/// <summary>
/// An NPC's hit points and the damage it deals. A shot lowers the HP (twice for a head shot, every
/// gun hit being one while big-head mode lasts); at 0 the kill is counted by GameControl and the
/// NPC's AI dies.
/// </summary>
[Serializable]
public class ModelHP : MonoBehaviour
{
	public GameObject deadObject;
	public bool isBoss;
	public bool isPerformDeath;
	public float hp = 100f;
	public int attackPower = 10;
	public float enemyDamage;
	public float bigHeadTimeLeft;
	float originalHP = 100f;
	bool isDead;

	public virtual float getHP() { return hp; }

	public virtual float getOriginalHP() { return originalHP; }

	/// <summary>The damage a shot of this NPC does to the player.</summary>
	public virtual float getWeaponDamage() { return attackPower; }

	public virtual void setDamageHP(float attack, float _hp)
	{
		attackPower = (int)attack;
		hp = originalHP = _hp;
	}

	/// <summary>The damage a bomb does to this NPC.</summary>
	public virtual void setEnemyDamage(float damage) { enemyDamage = damage; }

	public virtual void setBigHeadMode(float time) { bigHeadTimeLeft = time; }

	public virtual void Update()
	{
		if (bigHeadTimeLeft > 0) bigHeadTimeLeft -= Time.deltaTime / Mathf.Max(Time.timeScale, 0.01f);
	}

	/// <summary>
	/// Applies a hit: power is the weapon's power in percent, flashedTime above 0 means the NPC was
	/// flashed, updateKill whether the kill counts for the player.
	/// </summary>
	public virtual void applyDamage(float damage, bool isHeadShot, HurtKind hurtKind, float power, float flashedTime, Vector3 hitPoint, bool updateKill)
	{
		if (isDead) return;
		isHeadShot = hurtKind == HurtKind.Gun && (isHeadShot || bigHeadTimeLeft > 0);
		hp -= damage * power / 100f * (isHeadShot ? 2f : 1f);
		if (hp > 0) return;
		hp = 0;
		isDead = true;
		AI_Base ai = GetComponent<AI_Base>();
		bool isFlashed = flashedTime > 0 && ai && ai.isflashable;
		if (ConstInstance.gameControl)
			ConstInstance.gameControl.killNpc(gameObject, updateKill, hurtKind == HurtKind.Gun, isHeadShot, isFlashed, hurtKind == HurtKind.Grenade);
		if (ai) ai.do_DEAD();
	}
}
