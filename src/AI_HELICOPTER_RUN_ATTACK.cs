/*
 * Drives a helicopter enemy that flies a fixed run path and fires timed bursts while it travels.
 * do_INIT picks the path side from the spawn x position. Update keeps calling doMove for every
 * status value at or above STATUS_FORWARD except STATUS_DIE, and switches to STATUS_RUNAWAY when
 * the path ends. Attacks cycle between STATUS_WAIT_ATTACK and STATUS_ATTACK, reading timings,
 * counts and speeds from temp_data through the ITEM_ID indices. On death the crash path is used
 * only while the helicopter is still on its starting side of x = 0.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class AI_HELICOPTER_RUN_ATTACK : AI_HELICOPTER_BASE
{

    /// <summary>
    /// Indices into temp_data. ITEM_ID_FORWARD_SPEED has no initializer, so it is slot 0.
    /// </summary>
    [NonSerialized]
    static int ITEM_ID_FORWARD_SPEED;
    [NonSerialized]
    static int ITEM_ID_ATTACK_WAIT_TIME = 1;
    [NonSerialized]
    static int ITEM_ID_ATTACK_PERIOD = 2;
    [NonSerialized]
    static int ITEM_ID_ATTACK_COUNT = 3;
    [NonSerialized]
    static int ITEM_ID_ATTACK_LOOP_COUNT = 4;
    [NonSerialized]
    static int ITEM_ID_CRASH_SPEED = 5;
    /// <summary>
    /// do_INIT sets this from the spawn side, and do_DEAD reads it again to pick the crash clip.
    /// The constructor's value only holds until do_INIT runs.
    /// </summary>
    private bool isGoRight;
    /// <summary>
    /// Once setWITHDRAW sets this, Update stops calling base.Update. Nothing in this class clears
    /// it.
    /// </summary>
    private bool isWithdrawing;

    public AI_HELICOPTER_RUN_ATTACK()
    {
        this.isGoRight = true;
    }

    public override void Start()
    {
        base.Start();
        this.resetAttackMode();
    }

    public override void resetAttackMode()
    {
        // Start calls this after base.Start, so these values replace whatever the base class set
        // up.
        this.isAttackableRight = false;
        this.isAttackableLeft = false;
        this.isContinuedLook = true;
    }

    public override void Update()
    {	
        // Movement runs before base.Update, so any switch to STATUS_RUNAWAY is already in place
        // when base.Update runs in the same frame.
        if (this.ai_status >= AI_HELICOPTER_BASE.STATUS_FORWARD && this.ai_status != AI_HELICOPTER_BASE.STATUS_DIE) { 
            if (this.doMove()) {
                this.ai_status = AI_HELICOPTER_BASE.STATUS_RUNAWAY;
            }
        }
        if (!this.isWithdrawing) {
            base.Update();
        }
    }

    public override void start_Attack()
    {
        // A dead helicopter ignores attack requests, so these methods never overwrite its crash
        // status.
        if (this.ai_status == AI_HELICOPTER_BASE.STATUS_DIE) {
        	return ;
        }
        base.start_Attack();
        this.resetActionData();
        this.ai_status = AI_HELICOPTER_BASE.STATUS_WAIT_ATTACK;
    }

    public override void stop_Attack()
    {
        // Unlike start_Attack, this does not call the base method. The state just drops to
        // STATUS_IDLE with the action timers cleared.
        if (this.ai_status == AI_HELICOPTER_BASE.STATUS_DIE) {
        	return ;
        }
        this.resetActionData();
        this.ai_status = AI_HELICOPTER_BASE.STATUS_IDLE;
    }

    public override void do_INIT()
    {
        base.do_INIT();
        // A spawn at positive x selects row 0 of AnimationClipArray[3], and anything at or left of
        // 0 selects row 1. For example, x = 2.5 gives isGoRight true and row 0.
        this.isGoRight = this.thisTransform.position.x > 0;
        this.setPathData(AI_HELICOPTER_BASE.PathType.RUN, this.AnimationClipArray[3][this.isGoRight ? 0 : 1][0], this.temp_data[ITEM_ID_FORWARD_SPEED]);
        this.ai_status = AI_HELICOPTER_BASE.STATUS_FORWARD;
    }

    public override void do_FORWARD()
    {
    }

    public override void do_WAIT_ATTACK()
    {
        // The time is checked before it is added, so the switch to STATUS_ATTACK happens on the
        // frame after the wait time is reached.
        if (this.action_totaltime >= this.temp_data[ITEM_ID_ATTACK_WAIT_TIME]) {
            this.resetActionData();
            this.ai_status = AI_HELICOPTER_BASE.STATUS_ATTACK;
        }
        else {
            this.action_totaltime += UnityEngine.Time.deltaTime;
        } 
    }

    public override void do_ATTACK()
    {
        // When not attackable, this returns before touching any timer, so the burst pauses instead
        // of running on.
        if (!this.checkAttackable()) {
        	return ;
        }
        // Each of ATTACK_COUNT bursts lasts ATTACK_PERIOD seconds of action_totaltime. Within a
        // burst the AI_Attack_Action entries play in order, and once they run out the rest of the
        // period simply elapses.
        if (this.attackCount < this.temp_data[ITEM_ID_ATTACK_COUNT]) {
            if (this.action_totaltime >= this.temp_data[ITEM_ID_ATTACK_PERIOD]) {
                this.attackHandler = false;
                this.resetActionData();
                this.attackCount++;
            }
            else {
                this.action_time += UnityEngine.Time.deltaTime;
                this.action_totaltime += UnityEngine.Time.deltaTime;
                if (this.action_index < this.AI_Attack_Action.length) {
                    switch (this.action_status) {
                    case 0:
                        // Each entry becomes a float array. Index 0 picks the side, index 1 is the
                        // fire time and index 4 the time to move on, both measured in action_time
                        // from when the entry was loaded.
                        this.tempArray = (UnityScript.Lang.Array)RuntimeServices.Coerce(this.AI_Attack_Action[this.action_index], typeof(UnityScript.Lang.Array));
                        this.temp_attack_action = AI_Base.ArrayConvertToFloat(this.tempArray);
                        this.action_status++;
                        this.aiAnimation.readyFire();
                        break;
                    case 1:
                        // Each entry fires only once. attackHandler is set even when
                        // checkAttackable fails, so that entry's shot is dropped, not retried, and
                        // the else branch runs on later frames. For example, an entry with 1 at
                        // index 0, 0.2 at index 1 and 0.5 at index 4 fires right at 0.2 s, then
                        // moves on and adds a bullet at 0.5 s.
                        if (!this.attackHandler && this.action_time >= this.temp_attack_action[1]) {
                            this.attackHandler = true;
                            if (this.checkAttackable()) {
                                // 0 fires the left side, 1 the right side, and any other value
                                // calls fireLight.
                                if (this.temp_attack_action[0] == 0) {
                                    this.aiAnimation.fireLightL();
                                }
                                else {
                                    if (this.temp_attack_action[0] == 1) {
                                        this.aiAnimation.fireLightR();
                                    }
                                    else {
                                        this.aiAnimation.fireLight();
                                    }
                                }
                            }
                        }
                        else {
                            if (this.action_time >= this.temp_attack_action[4]) {
                                this.action_index++;
                                this.action_status = 0;
                                this.action_time = 0;
                                this.attackHandler = false;
                                this.aiAnimation.addBullet();
                            }
                        }
                        break;
                    }
                }
            }
        } else {
            // After all bursts, each pass through here adds one to the loop count. Below
            // ATTACK_LOOP_COUNT the cycle restarts from the wait state; otherwise the status stays
            // STATUS_ATTACK.
            this.attack_loop_count += 1;
            if (this.attack_loop_count < this.temp_data[ITEM_ID_ATTACK_LOOP_COUNT]) {
                this.ai_status = AI_HELICOPTER_BASE.STATUS_WAIT_ATTACK;
                this.resetALL();
            }
        } 
    }

    public override void setWITHDRAW()
    {
        // Withdrawal only sets the flag and idles the helicopter, and Update then skips
        // base.Update.
        this.isWithdrawing = true;
        this.ai_status = AI_HELICOPTER_BASE.STATUS_IDLE;
    }

    public override void do_DEAD()
    {
        // The crash path is used only while the helicopter is still on the side it entered from.
        // For example, entering at x = 3 and dying at x = -1 falls through to do_Destroy. A
        // right-going helicopter uses row 1 of AnimationClipArray[4], a left-going one row 0.
        if (this.isGoRight) {
            if (this.thisTransform.position.x > 0) {
                this.setPathData(AI_HELICOPTER_BASE.PathType.DIE, this.AnimationClipArray[4][1][0], this.temp_data[ITEM_ID_CRASH_SPEED]);
                this.ai_status = AI_HELICOPTER_BASE.STATUS_DIE;
                return;
            }
        }
        else {
            if (this.thisTransform.position.x < 0) {
                this.setPathData(AI_HELICOPTER_BASE.PathType.DIE, this.AnimationClipArray[4][0][0], this.temp_data[ITEM_ID_CRASH_SPEED]);
                this.ai_status = AI_HELICOPTER_BASE.STATUS_DIE;
                return;
            }
        }
        this.do_Destroy();
    }

}
