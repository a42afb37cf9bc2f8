/*
 * Runs a quadcopter enemy that flies in along a path, fires timed bursts at a target, then either
 * loops onto a new path or flies out. On each loop a master instance clones itself into follower
 * copies, up to a cap, and keeps them in multiple_AI. Control moves through the state methods:
 * do_INIT, do_FORWARD, target selection, do_WAIT_ATTACK, do_ATTACK and goNext. When the master
 * finishes withdrawing or dies, it passes the withdrawal or a lethal hit on to every living copy.
 * Copies are marked with setMaster(false) and given a Z offset, which their own Start applies.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AI_QUADCOPTER_MULTIPLE : AI_QUADCOPTER_BASE
{
	/// <summary>
	/// Indices into temp_data, the tuning values read throughout this class.
	/// </summary>
	[NonSerialized]
	private static int ITEM_ID_FORWARD_SPEED = 0;

	[NonSerialized]
	private static int ITEM_ID_ATTACK_WAIT_TIME = 1;

	[NonSerialized]
	private static int ITEM_ID_ATTACK_PERIOD = 2;

	[NonSerialized]
	private static int ITEM_ID_ATTACK_COUNT = 3;

	[NonSerialized]
	private static int ITEM_ID_ATTACK_LOOP_COUNT = 4;

	[NonSerialized]
	private static int ITEM_ID_CRASH_SPEED = 5;

	[NonSerialized]
	private static int ITEM_ID_ATTACK_HOSTAGE = 6;

	[NonSerialized]
	private static int ITEM_ID_DUPLICATE_COUNT = 7;

	[NonSerialized]
	private static int ITEM_ID_DUPLICATE_MAX = 8;

	[NonSerialized]
	private static int ITEM_ID_Z_SHIFT = 9;

	private int MULTIPLE_MAX;

	private float Z_SHIFT;

	private int multiple_count;

	private AI_QUADCOPTER_MULTIPLE[] multiple_AI;

	private bool isMaster;

	/// <summary>
	/// Defaults are master mode, up to four copies and a 0.4 Z step; a master's Start replaces the
	/// last two from temp_data.
	/// </summary>
	public AI_QUADCOPTER_MULTIPLE()
	{
		MULTIPLE_MAX = 4;
		Z_SHIFT = 0.4f;
		isMaster = true;
	}

	public override void Start()
	{
		base.Start();
		// Only the master sizes multiple_AI, so only the master may index it; copies skip this.
		if (isMaster)
		{
			MULTIPLE_MAX = (int)temp_data[ITEM_ID_DUPLICATE_MAX];
			multiple_AI = new AI_QUADCOPTER_MULTIPLE[MULTIPLE_MAX];
			Z_SHIFT = temp_data[ITEM_ID_Z_SHIFT];
			return;
		}
		// A copy's Z_SHIFT is set by setZShift right after Instantiate, before Unity runs its
		// Start. For example, the third copy gets 3 * 0.4 = 1.2 and is moved 1.2 lower on z.
		float shiftedZ = thisTransform.position.z - Z_SHIFT;
		Vector3 position = thisTransform.position;
		position.z = shiftedZ;
		thisTransform.position = position;
	}

	public override void Update()
	{
		base.Update();
	}

	public override void do_INIT()
	{
		base.do_INIT();
		hpScript.hp *= 5;
		// Picks side 1 when x <= 0, else 0, to choose the left or right entry clip.
		int side = thisTransform.position.x <= 0 ? 1 : 0;
		setPathData(PathType.MOVE_IN, AnimationClipArray[0][side][0], temp_data[ITEM_ID_FORWARD_SPEED]);
		ai_status = STATUS_FORWARD;
	}

	public override void do_FORWARD()
	{
		if (doMove())
		{
			aiAnimation.fixDirection(true);
			resetActionData();
			ai_status = STATUS_SELECT_TARGET;
		}
	}

	public override void do_SELECT_TARGET()
	{
		// Chance is temp_data times weight, capped at 100. For example, 30 * 1.5 = 45 means a roll
		// of 0 to 99 below 45. Copies have weight 0, so they never pick the hostage.
		attackHostage = UnityEngine.Random.Range(0, 100) < Mathf.Min(100f, temp_data[ITEM_ID_ATTACK_HOSTAGE] * waveAttackHostageWeight);
		base.do_SELECT_TARGET();
	}

	public override void do_WAIT_ATTACK()
	{
		checkTarget();
		SmoothLookAt(target.position);
		if (action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME])
		{
			resetActionData();
			ai_status = STATUS_ATTACK;
		}
		else
		{
			action_totaltime += Time.deltaTime;
		}
	}

	public override void do_ATTACK()
	{
		checkTarget();
		SmoothLookAt(target.position);
		// After ATTACK_COUNT bursts, goNext decides whether to loop or withdraw.
		if (attackCount >= temp_data[ITEM_ID_ATTACK_COUNT])
		{
			goNext();
			return;
		}
		// Within one burst period, steps through AI_Attack_Action entries. Each entry is a float
		// array: [1] fire time, [2] stage hit points, [3] hit chance, [4] end time. Status 0 loads
		// the entry and status 1 fires it.
		if (action_totaltime < temp_data[ITEM_ID_ATTACK_PERIOD])
		{
			action_time += Time.deltaTime;
			action_totaltime += Time.deltaTime;
			if (action_index < AI_Attack_Action.length)
			{
				switch (action_status)
				{
				case 0:
					tempArray = (UnityScript.Lang.Array)RuntimeServices.Coerce(AI_Attack_Action[action_index], typeof(UnityScript.Lang.Array));
					temp_attack_action = ArrayConvertToFloat(tempArray);
					action_status++;
					aiAnimation.readyFire();
					break;
				case 1:
					if (!attackHandler && action_time >= temp_attack_action[1])
					{
						attackHandler = true;
						aiAnimation.fireLight();
						// For example, [3] = 0.25 gives a 25% chance of weapon damage; otherwise
						// the stage hit points are applied.
						if (temp_attack_action[3] > 0f && UnityEngine.Random.Range(0f, 1f) < temp_attack_action[3])
						{
							applyDamage(hpScript.getWeaponDamage());
						}
						else
						{
							applyStageHitPoint((int)temp_attack_action[2]);
						}
					}
					else
					{
						if (action_time >= temp_attack_action[4])
						{
							action_index++;
							action_status = 0;
							action_time = 0;
							attackHandler = false;
							aiAnimation.addBullet();
						}
					}
					break;
				}
			}
			return;
		}
		// The burst period is over, so the action state is cleared and one burst is counted.
		attackHandler = false;
		resetActionData();
		attackCount++;
	}

	public override void do_WITHDRAW()
	{
		if (doMove())
		{
			ai_status = STATUS_RUNAWAY;
			if (isMaster)
			{
				for (int i = 0; i < MULTIPLE_MAX; i++)
				{
					if (multiple_AI[i] && multiple_AI[i].hpScript && multiple_AI[i].hpScript.hp > 0)
					{
						multiple_AI[i].setWITHDRAW();
					}
				}
			}
		}
	}

	public override void setWITHDRAW()
	{
		// Setting the counter to the limit makes goNext's pre-increment pass it, which sends the
		// copy straight to MOVE_OUT.
		attack_loop_count = (int)temp_data[ITEM_ID_ATTACK_LOOP_COUNT];
		goNext();
	}

	public override void goNext()
	{
		// With a limit of 3, the first two calls spawn copies and reroute, and the third
		// withdraws.
		if (++attack_loop_count >= temp_data[ITEM_ID_ATTACK_LOOP_COUNT])
		{
			int side = thisTransform.position.x <= 0 ? 1 : 0;
			setPathData(PathType.MOVE_OUT, AnimationClipArray[2][side][0], temp_data[ITEM_ID_FORWARD_SPEED]);
			ai_status = STATUS_WITHDRAW;
			return;
		}
		do_CreateMultiple((int)temp_data[ITEM_ID_DUPLICATE_COUNT]);
		checkPathArea();
		int index = UnityEngine.Random.Range(0, AnimationClipArray[1][flyPathAreaIndex].Length);
		setPathData(PathType.MOVE_AROUND, AnimationClipArray[1][flyPathAreaIndex][index], temp_data[ITEM_ID_FORWARD_SPEED]);
		resetALL();
		ai_status = STATUS_FORWARD;
	}

	public override void do_DEAD()
	{
		// && binds before ||, so the body is destroyed at once on any MOVE_OUT path, or while
		// moving in; otherwise it crashes.
		if (ai_status == STATUS_FORWARD && pathTypeIndex == PathType.MOVE_IN || pathTypeIndex == PathType.MOVE_OUT)
		{
			do_Destroy();
		}
		else
		{
			// Above Die_X.x it takes crash clip 1, below Die_X.y clip 0, and in between a random
			// one.
			int index = thisTransform.position.x > Die_X.x ? 1 : (thisTransform.position.x < Die_X.y ? 0 : UnityEngine.Random.Range(0, 2));
			setPathData(PathType.DIE, AnimationClipArray[4][index][0], temp_data[ITEM_ID_CRASH_SPEED]);
			ai_status = STATUS_DIE;
		}
		if (!isMaster)
		{
			return;
		}
		for (int i = 0; i < MULTIPLE_MAX; i++)
		{
			if (multiple_AI[i] && multiple_AI[i].hpScript && multiple_AI[i].hpScript.hp > 0)
			{
				// 10000 damage is used to kill each surviving copy together with the master.
				multiple_AI[i].hpScript.applyDamage(10000f, true, HurtKind.Gun, 100f, 0.5f, multiple_AI[i].transform.position, true);
			}
		}
	}

	public override void do_CreateMultiple(int count)
	{
		if (!isMaster || multiple_count >= MULTIPLE_MAX)
		{
			return;
		}
		GameObject cloneObject = null;
		AI_QUADCOPTER_MULTIPLE cloneAI = null;
		GameObject pathDummyObject = null;
		AIAnimation_Helicopter cloneAnimation = null;
		for (int i = 0; i < count; i++)
		{
			// Clones the whole object, then copies profile and flags. The master's attack power
			// and original HP are split by MULTIPLE_MAX; for example, 40 and 1000 with a cap of 4
			// give 10 and 250.
			cloneObject = (GameObject)UnityEngine.Object.Instantiate(base.gameObject);
			cloneObject.transform.name = transform.name + "_m" + multiple_count;
			cloneAI = (AI_QUADCOPTER_MULTIPLE)cloneObject.GetComponent(typeof(AI_QUADCOPTER_MULTIPLE));
			cloneAI.isflashable = isflashable;
			cloneAI.flashedTimeMin = flashedTimeMin;
			cloneAI.flashedTimeReduction = flashedTimeReduction;
			cloneAI.NpcID = NpcID;
			cloneAI.setProfile(Npc_Profile_Data);
			for (int j = 0; j < Npc_Profile_Data.Length; j++)
			{
				if (UnityEngine.Debug.isDebugBuild)
				{
					Debug.Log("do_CreateMultiple Npc_Profile_Data = " + Npc_Profile_Data[j]);
				}
			}
			cloneAI.setAIData(0);
			cloneAI.setWayPoint(getWayPointIdx());
			cloneAI.isDynamic = isDynamic;
			cloneAI.waveAttackHostageWeight = 0;
			pathDummyObject = (GameObject)UnityEngine.Object.Instantiate(pathDummyTransform.gameObject);
			pathDummyObject.transform.parent = cloneAI.transform;
			cloneAnimation = (AIAnimation_Helicopter)cloneObject.GetComponent(typeof(AIAnimation_Helicopter));
			cloneAnimation.setIdlePath();
			cloneAI.hpScript = (ModelHP)cloneObject.GetComponent(typeof(ModelHP));
			cloneAI.hpScript.setDamageHP(hpScript.attackPower / MULTIPLE_MAX, hpScript.getOriginalHP() / MULTIPLE_MAX);
			if (UnityEngine.Debug.isDebugBuild)
			{
				Debug.Log("do_CreateMultiple attackPower = " + cloneAI.hpScript.attackPower);
			}
			if (UnityEngine.Debug.isDebugBuild)
			{
				Debug.Log("do_CreateMultiple hp = " + cloneAI.hpScript.hp);
			}
			cloneAI.setMaster(false);
			// The offset uses multiple_count before it is incremented, so the first copy gets one
			// step.
			cloneAI.setZShift((multiple_count + 1) * Z_SHIFT);
			multiple_AI[multiple_count] = cloneAI;
			multiple_count++;
			// Stops early once the cap is reached, even if count asked for more.
			if (multiple_count >= MULTIPLE_MAX)
			{
				break;
			}
		}
	}

	public override void setMaster(object _isMaster)
	{
		// Accepts a boxed value and unboxes it to bool.
		isMaster = RuntimeServices.UnboxBoolean(_isMaster);
	}

	public override void setZShift(float _Z_SHIFT)
	{
		Z_SHIFT = _Z_SHIFT;
	}
}
