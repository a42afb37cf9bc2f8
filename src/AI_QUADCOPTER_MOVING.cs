
/// <summary>
/// Drives one quadcopter enemy through a per-frame state machine: it flies in along an entry path,
/// picks a target, waits, fires a series of attack actions, then either loops around along a random
/// path or flies out. Its timings, speeds, counts and hostage-attack chance are read from temp_data
/// through the ITEM_ID indices. goNext is the hub after each attack round; it counts loops and
/// chooses between another MOVE_AROUND path (back to FORWARD) and the MOVE_OUT path (WITHDRAW).
/// Death during entry or exit destroys the object at once; otherwise it plays a crash path.
/// </summary>
[System.Serializable]
public class AI_QUADCOPTER_MOVING : AI_QUADCOPTER_BASE {
	[System.NonSerialized]
	static int ITEM_ID_FORWARD_SPEED;
	[System.NonSerialized]
	static int ITEM_ID_ATTACK_WAIT_TIME = 1;
	[System.NonSerialized]
	static int ITEM_ID_ATTACK_PERIOD = 2;
	[System.NonSerialized]
	static int ITEM_ID_ATTACK_COUNT = 3;
	[System.NonSerialized]
	static int ITEM_ID_ATTACK_LOOP_COUNT = 4;
	[System.NonSerialized]
	static int ITEM_ID_CRASH_SPEED = 5;
	[System.NonSerialized]
	static int ITEM_ID_ATTACK_HOSTAGE = 6;

	public override void  Start (){
		base.Start();
	}
	
	public override void  Update (){
		base.Update();
	}
	
	public override void  do_INIT (){
		base.do_INIT();
		// The entry clip depends on the side of the screen: x <= 0 uses column 0, and any other x
		// uses column 1.
		setPathData( PathType.MOVE_IN, AnimationClipArray[0][this.thisTransform.position.x <= 0 ? 0 : 1][0], temp_data[ITEM_ID_FORWARD_SPEED]);
		this.ai_status = STATUS_FORWARD;
	}
	
	public override void  do_FORWARD (){
		// Target selection starts only once doMove returns true.
		if(this.doMove()){
			this.aiAnimation.fixDirection(true);
			this.resetActionData();
			this.ai_status = STATUS_SELECT_TARGET;
		}
	}
	
	public override void  do_SELECT_TARGET (){
		// For example, a value of 20 with a weight of 2 gives 40, so an integer roll of 0–99 below
		// 40 sets attackHostage about 40% of the time. The Min caps the threshold at 100, which
		// makes it certain.
		this.attackHostage = UnityEngine.Random.Range(0, 100) < UnityEngine.Mathf.Min(100f, temp_data[ITEM_ID_ATTACK_HOSTAGE] * this.waveAttackHostageWeight);
		base.do_SELECT_TARGET();
	}
	
	public override void  do_WAIT_ATTACK (){
		this.checkTarget();
		this.SmoothLookAt(target.position);
		if(this.action_totaltime >= temp_data[ITEM_ID_ATTACK_WAIT_TIME]){
			this.resetActionData();
			this.ai_status = STATUS_ATTACK;
		}else
			this.action_totaltime += UnityEngine.Time.deltaTime;
	}
	
	public override void  do_ATTACK (){
		 
		this.checkTarget();
		this.SmoothLookAt(target.position);
		// After ATTACK_COUNT periods, goNext decides between looping and withdrawing.
		if(this.attackCount >= temp_data[ITEM_ID_ATTACK_COUNT])
			goNext();
		else if(this.action_totaltime >= temp_data[ITEM_ID_ATTACK_PERIOD]){
			// A new period clears attackHandler and the action timers, so the action list can
			// replay.
			this.attackHandler = false;
			this.resetActionData();
			this.attackCount++;
		}else{
				
			 this.action_time = this.action_time + UnityEngine.Time.deltaTime;
			this.action_totaltime = this.action_totaltime + UnityEngine.Time.deltaTime;
			
			if(this.action_index < this.AI_Attack_Action.length){
			    switch(this.action_status){
					case 0:
						this.tempArray = (UnityScript.Lang.Array)Boo.Lang.Runtime.RuntimeServices.Coerce(AI_Attack_Action[action_index], typeof(UnityScript.Lang.Array));
						this.temp_attack_action = AI_Base.ArrayConvertToFloat(this.tempArray);
						this.action_status++;
						this.aiAnimation.readyFire();
					break;
					
					case 1:
						// attackHandler lets each action fire only once. Because of the else-if,
						// the step cannot advance in the same frame that it fires.
						if(!this.attackHandler && this.action_time >= temp_attack_action[1]){
							this.attackHandler = true;
							this.aiAnimation.fireLight();
							// Slot 3 is the chance of weapon damage; otherwise the damage is stage
							// hit points from slot 2.
							if(temp_attack_action[3] > 0  && UnityEngine.Random.Range(0f, 1f) < temp_attack_action[3]){
								this.applyDamage(hpScript.getWeaponDamage());
							}else{
								this.applyStageHitPoint((int)temp_attack_action[2]);
							}
						}else if(this.action_time >= temp_attack_action[4]){
							 
							// Slot 4 is the time at which the next action begins.
							this.action_index++;
							this.action_status=0;
							this.action_time = 0;
							this.attackHandler = false;
							this.aiAnimation.addBullet();
						}
					break;
				}
			}
		}
	}
	
	public override void  do_WITHDRAW (){
		if(this.doMove())
			this.ai_status = STATUS_RUNAWAY;
		 
	}
	
	public override void  setWITHDRAW (){
		// Presetting the counter to the limit makes goNext's increment meet the limit, so the
		// copter flies out at once.
		this.attack_loop_count = (int)temp_data[ITEM_ID_ATTACK_LOOP_COUNT];
	 
		goNext();
	}
	
	public override void  goNext (){
		// The pre-increment counts this round. With a limit of 3 and a starting count of 0, it
		// loops twice and withdraws on the third call.
		if((this.attack_loop_count += 1) >= temp_data[ITEM_ID_ATTACK_LOOP_COUNT]){
			this.setPathData(PathType.MOVE_OUT, AnimationClipArray[2][this.thisTransform.position.x <= 0 ? 0 : 1][0], temp_data[ITEM_ID_FORWARD_SPEED]);
			this.ai_status = STATUS_WITHDRAW;
		}else{
			this.checkPathArea();
			int randomIndex = UnityEngine.Random.Range(0, AnimationClipArray[1][this.flyPathAreaIndex].Length);
			this.setPathData(PathType.MOVE_AROUND, AnimationClipArray[1][this.flyPathAreaIndex][randomIndex], temp_data[ITEM_ID_FORWARD_SPEED]);
			this.resetALL();
			this.ai_status = STATUS_FORWARD;
		}
	}
	public override void do_DEAD(){
		// Dying on an entry or exit path removes the copter without a crash path.
		if((ai_status == AI_QUADCOPTER_BASE.STATUS_FORWARD || ai_status == AI_QUADCOPTER_BASE.STATUS_WITHDRAW) && (pathTypeIndex == PathType.MOVE_IN || pathTypeIndex == PathType.MOVE_OUT)){
			do_Destroy();
		}else{
			int tempIndex;
			 
			 // Past the Die_X bounds, the crash direction is fixed; between them it is random.
			 if(this.thisTransform.position.x <= (Die_X[1])) tempIndex = 1;
			 else if(this.thisTransform.position.x >= (Die_X[0])) tempIndex = 0;
				 
			 else tempIndex= UnityEngine.Random.Range(0, 2);
		
			this.setPathData(PathType.DIE, AnimationClipArray[4][tempIndex][0], temp_data[ITEM_ID_CRASH_SPEED]);
			this.ai_status = STATUS_DIE; 
		}
	}
}
