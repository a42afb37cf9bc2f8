/*
 * Flies a quadcopter enemy in along a forward path, runs timed attack rounds from an action table,
 * then crashes or is destroyed. The side of x = 0 it starts on fixes both its entry path and its
 * crash path. While it is in the forward state or later, a true result from doMove() forces it
 * into the runaway state. Timings, counts and speeds are read from temp_data at the static index
 * fields. Once setWITHDRAW has run, the base update stops running.
 */
using UnityEngine;

[System.Serializable]
public class AI_QUADCOPTER_RUN_ATTACK : AI_QUADCOPTER_BASE
{
	/// <summary>
	/// Has no initializer, so it is 0 and reads the first temp_data slot.
	/// </summary>
	private static int ITEM_ID_FORWARD_SPEED;
	private bool isGoRight = true;
	private bool isWithdrawing = false;
	
	/// <summary>
	/// Indices into temp_data, which holds this enemy's tuning values.
	/// </summary>
	private static int ITEM_ID_ATTACK_WAIT_TIME = 1;
	private static int ITEM_ID_ATTACK_PERIOD = 2;
	private static int ITEM_ID_ATTACK_COUNT = 3;
	private static int ITEM_ID_ATTACK_LOOP_COUNT = 4;
	
	private static int ITEM_ID_CRASH_SPEED = 5;
	private static int ITEM_ID_ATTACK_HOSTAGE = 6;
	
	public override void Start()
	{
		base.Start();
		faceForward = false;
		resetAttackMode();
	}
	
	public override void resetAttackMode()
	{
		isAttackableRight = false;
		isAttackableLeft = false;
		isContinuedLook = true;
	}
	
	public override void Update()
	{
		if( ai_status >= STATUS_FORWARD && ai_status != STATUS_DIE && doMove() ) ai_status = STATUS_RUNAWAY;
		// Nothing in the shown code clears isWithdrawing, so after withdrawal the base update
		// never runs again.
		if( !isWithdrawing ) base.Update();
	}
	
	public override void start_Attack()
	{
		if( ai_status == STATUS_DIE ) return;
		base.start_Attack();
		resetActionData();
		ai_status = STATUS_SELECT_TARGET;
	}
	
	public override void stop_Attack()
	{
		if( ai_status == STATUS_DIE ) return;
		resetActionData();
		ai_status = STATUS_IDLE;
	}
	
	public override void do_INIT()
	{
		base.do_INIT();
		// A spawn at x = 3 sets isGoRight and picks column 0 of the entry clips; a spawn at x = -3
		// picks column 1.
		isGoRight = thisTransform.position.x > 0;
		setPathData(PathType.FORWARD, AnimationClipArray[3][(isGoRight ? 0:1)][0] ,temp_data[ITEM_ID_FORWARD_SPEED]);
		ai_status = STATUS_FORWARD;
	}
	
	public override void do_FORWARD()
	{
	}
	
	public override void do_SELECT_TARGET()
	{
		// Range(0,100) returns an int from 0 to 99. With a value of 20 and a weight of 1.5 the
		// threshold is 30, a 30% chance. Min caps it at 100, which makes the hostage attack
		// certain.
		attackHostage = (UnityEngine.Random.Range(0,100) < Mathf.Min(100f, temp_data[ITEM_ID_ATTACK_HOSTAGE] * waveAttackHostageWeight));
		if( attackHostage && Debug.isDebugBuild ) Debug.LogWarning("do_SELECT_TARGET attackHostage!!!");
		base.do_SELECT_TARGET();
	}
	
	public override void do_WAIT_ATTACK()
	{
		if( action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME] )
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
		// While this returns false, no timer advances, so the round is paused rather than skipped.
		if( !checkAttackable() ) return;
		
		// With a count of 3 and a period of 2, there are three rounds of 2 seconds each. Each
		// round restarts the action table through resetActionData.
		if( attackCount < temp_data[ITEM_ID_ATTACK_COUNT] )
		{
			if( action_totaltime >= temp_data[ITEM_ID_ATTACK_PERIOD] )
			{
				attackHandler = false;
				resetActionData();
				++attackCount;
			}
			else
			{
				action_time += Time.deltaTime;
				action_totaltime += Time.deltaTime;
				
				if( action_index < AI_Attack_Action.length )
				{
					switch(action_status)
					{
					case 0:
						tempArray = (UnityScript.Lang.Array)AI_Attack_Action[action_index];
						temp_attack_action = ArrayConvertToFloat(tempArray);
						action_status++;
						aiAnimation.readyFire();
						break;
					case 1:
						// Each table entry uses [1] as the fire time, [2] as the stage hit points,
						// [3] as the chance of direct weapon damage and [4] as the time the entry
						// ends.
						if( !attackHandler && action_time >= temp_attack_action[1] )
						{
							attackHandler = true;
							aiAnimation.fireLight();
							if( temp_attack_action[3] > 0 && UnityEngine.Random.Range(0f,1f) < temp_attack_action[3] )
								applyDamage( hpScript.getWeaponDamage() );
							else
								applyStageHitPoint((int)temp_attack_action[2]);
						}
						else if( action_time >= temp_attack_action[4] )
						{
							action_index++;
							action_status = 0;
							action_time = 0;
							attackHandler = false;
							aiAnimation.addBullet();
						}
						break;
					}
				}
			}
		}
		else
		{
			// With a loop count of 2, the full set of rounds plays twice, with a wait phase before
			// the second.
			if( (++attack_loop_count) < temp_data[ITEM_ID_ATTACK_LOOP_COUNT] )
			{
				ai_status = STATUS_WAIT_ATTACK;
				resetALL();
			}
		}
	}
	
	public override void setWITHDRAW()
	{
		isWithdrawing = true;
		ai_status = STATUS_IDLE;
	}
	
	public override void do_DEAD()
	{
		faceForward = true;
		
		// It crashes only if it is still on its spawn side, using the opposite clip column from
		// entry. Otherwise it is destroyed at once.
		if( isGoRight )
		{
			if( thisTransform.position.x > 0 )
			{
				setPathData(PathType.DIE, AnimationClipArray[4][1][0], temp_data[ITEM_ID_CRASH_SPEED]);
				ai_status = STATUS_DIE;
				return;
			}
		}
		else if( !isGoRight )
		{
			if( thisTransform.position.x < 0 )
			{
				setPathData(PathType.DIE, AnimationClipArray[4][0][0], temp_data[ITEM_ID_CRASH_SPEED]);
				ai_status = STATUS_DIE;
				return;
			}
		}
		
		do_Destroy();
	}
}
