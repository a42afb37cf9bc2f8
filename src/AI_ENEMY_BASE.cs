/*
 * Runs one step of the enemy's status machine each frame, after the base update, by dispatching on
 * ai_status to the matching do_ method. The base leaves idle and awake empty and stores whatever
 * wait-action rows it is given.
 */
using System;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Base of the ground enemies: idle until the attack starts, awake, wait rows, attack rows.
/// </summary>
[Serializable]
public class AI_ENEMY_BASE : AI_Base
{
	public static int STATUS_INIT = 0;
	public static int STATUS_IDLE = 1;
	public static int STATUS_AWAKE = 2;
	public static int STATUS_WAIT_ATTACK = 3;
	public static int STATUS_ATTACK = 4;

	[NonSerialized] public int ai_status;
	public bool isLookTarget;
	public Array AI_Attack_Wait_Action = new Array();
	public float[] temp_wait_action;
	public int last_action = -1;

	protected override void setWaitActions(Array rows)
	{
		AI_Attack_Wait_Action = rows;
	}

	public override void Update()
	{
		base.Update();
		// ai_status is not serialized, so every enemy starts in STATUS_INIT (0), and a value
		// outside 0 to 4 takes no step.
		if (ai_status == STATUS_INIT) do_INIT();
		else if (ai_status == STATUS_IDLE) do_IDLE();
		else if (ai_status == STATUS_AWAKE) do_AWAKE();
		else if (ai_status == STATUS_WAIT_ATTACK) do_WAIT_ATTACK();
		else if (ai_status == STATUS_ATTACK) do_ATTACK();
	}

	public virtual void do_IDLE() { }
	public virtual void do_AWAKE() { }
	public virtual void skipOneAttack() { }
}
