/*
 * Runs a shield enemy that sits dormant near the ground and wakes when an attack starts. Once
 * awake it keeps turning toward its target and moves from awake, to wait-attack, to attack. The
 * wait and attack phases walk their action tables one entry at a time, using action_index and
 * action_status. action_time and action_totaltime build up frame by frame and are cleared by
 * resetActionData between phases. goNext either starts another loop or returns to idle.
 */
using UnityEngine;

[System.Serializable]
public class AI_SHIELD_AWAKE : AI_ENEMY_BASE
{
	/// <summary>
	/// Has no initializer, so it is 0 and reads the first temp_data slot.
	/// </summary>
	public static int ITEM_ID_IDLE_WAIT_TIME;
	
	public static int ITEM_ID_ATTACK_WAIT_TIME = 1;
	public static int ITEM_ID_ATTACK_PERIOD = 2;
	public static int ITEM_ID_ATTACK_COUNT = 3;
	
	public static int ITEM_ID_ATTACK_LOOP_COUNT = 4;
	
	public override void Start () 
	{
		base.Start();
		
		// At y = 3 with a randomRangeY of 1, the enemy is placed at y = 2. Any result below 0.01
		// is clamped to 0.01.
		float tempY = Mathf.Max(0.01f, transform.position.y - curWayPoint.randomRangeY);
		Vector3 vec = transform.position;
		vec.y = tempY;		transform.position  = vec;
		
		aiAnimation.setIdleAction(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE);
	}
	
	public override void Update () 
	{
		base.Update();
		
	}
	
	public override void start_Attack()
	{
		base.start_Attack();
		
		aiAnimation.Play( aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE) );
		isLookTarget = true;
		isContinuedLook = true;
		ai_status = STATUS_AWAKE;
	}
	
	public override void stop_Attack()
	{
		isLookTarget = false;
		isContinuedLook = false;
		aiAnimation.Play( aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE) );
		ai_status = STATUS_IDLE;
		aiAnimation.addBullet();
	}
	
	public override void do_INIT()
	{
		isLookTarget = false;
		isContinuedLook = false;
		aiAnimation.Play( aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE) );
		ai_status = STATUS_IDLE;
	}
	
	public override void do_ENTER(){}
	public override void do_IDLE(){}
	
	
	public override void do_AWAKE()
	{
		RotateTowards(target.position);
		
		// The enemy stays awake for temp_data[0] seconds before starting the wait-attack sequence.
		if( action_totaltime >= temp_data[ITEM_ID_IDLE_WAIT_TIME] )
		{
			ai_status = STATUS_WAIT_ATTACK;
			resetActionData();
		}
		else
		{
			action_totaltime += Time.deltaTime;
		}
	}
	
	
	public override void do_WAIT_ATTACK()
	{
		RotateTowards(target.position);
		if( action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME] )
		{
			resetActionData();
			ai_status = STATUS_ATTACK;
		}
		else
		{
			action_time += Time.deltaTime;
			action_totaltime += Time.deltaTime;
			
			if( action_index < AI_Attack_Wait_Action.length )
			{
				switch(action_status)
				{
				case 0:
					tempArray = (UnityScript.Lang.Array)AI_Attack_Wait_Action[action_index];
					temp_wait_action = ArrayConvertToFloat(tempArray);
					
					// An id of -1 plays no animation and moves straight to the next entry.
					if(temp_wait_action[0] != -1)
					{
						aiAnimation.Play(aiAnimation.getState((int)temp_wait_action[0]));
						action_status++;
					}
					else
					{
						action_index++;
						action_status = 0;
						action_time = 0;
					}
					break;
				case 1:
					// The next entry starts only after the current animation has finished.
					if(!aiAnimation.isPlaying() )
					{
						action_index++;
						action_status = 0;
						action_time = 0;
					}
					break;
				}
			}
		}
	}
	
	public override void do_ATTACK()
	{
		RotateTowards(target.position);
		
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
						aiAnimation.Play(aiAnimation.getState((int)temp_attack_action[0]));
						last_action = (int)temp_attack_action[0];
						action_status++;
						aiAnimation.readyFire();
						break;
					case 1:
						// Only entries whose animation id is ANIMATION_ATTACK fire. Other entries
						// just play their animation and advance.
						if(temp_attack_action[0] == AIAnimation_Enemy.ANIMATION_ATTACK && !attackHandler && action_time >= temp_attack_action[1]) 
						{
							attackHandler = true;
							aiAnimation.fireLight();
							if( temp_attack_action[3] > 0 && UnityEngine.Random.Range(0f,1f) < temp_attack_action[3] )
								applyDamage( hpScript.getWeaponDamage() );
							else
								applyStageHitPoint((int)temp_attack_action[2]);
						} 
						else if(temp_attack_action[4] <= 0 ? !aiAnimation.isPlaying() : action_time >= temp_attack_action[4]) 
						{
							// The entry ends at time [4], or when the animation ends if [4] is 0
							// or less. For example, [4] = 0.8 ends the entry after 0.8 seconds.
							action_index++;
							action_status = 0;
							action_time = 0;
							attackHandler = false;
						}
						break;
					}
				}
			}
		}
		else goNext();
	}
	
	public override void setWITHDRAW()
	{
		// Setting the count to the limit makes goNext's increment pass it, which forces the enemy
		// back to idle.
		attack_loop_count = (int)temp_data[ITEM_ID_ATTACK_LOOP_COUNT];
		goNext();
	}
	
	public override void goNext()
	{
		// With the count at 0 and a limit of 2, the first pass raises it to 1 and loops back to
		// awake. The second pass raises it to 2 and the enemy goes idle.
		if( (++attack_loop_count) >= temp_data[ITEM_ID_ATTACK_LOOP_COUNT] )
		{
			aiAnimation.Play( aiAnimation.getState(AIAnimation_Enemy.ANIMATION_AWAKE_IDLE) );
			ai_status = STATUS_IDLE;
			aiAnimation.addBullet();
		}
		else 
		{
			ai_status = STATUS_AWAKE;
			aiAnimation.Play( aiAnimation.getState(AIAnimation_Shield.ANIMATION_IDLE) );
			resetALL();
		}
	}
	
	/// <summary>
	/// Filling attackCount makes the next do_ATTACK call go straight to goNext.
	/// </summary>
	public override void skipOneAttack() { attackCount = (int)temp_data[ITEM_ID_ATTACK_COUNT]; }
}
