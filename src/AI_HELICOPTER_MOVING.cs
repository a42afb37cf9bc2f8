/*
 * Runs an ordinary helicopter through one sortie. do_INIT starts a fly-in path from its side, and
 * do_FORWARD and do_WAIT_ATTACK bring it to a hover facing the target. do_ATTACK then fires
 * volleys before goNext sends it roaming or, once the loop count is used up, out. When the exit
 * path ends, do_WITHDRAW sets STATUS_RUNAWAY, and setWITHDRAW can cut the sortie short by maxing
 * the loop count.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class AI_HELICOPTER_MOVING : AI_HELICOPTER_BASE
{
    [NonSerialized]
    private static int ITEM_ID_FORWARD_SPEED;

    public AI_HELICOPTER_MOVING() { }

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

    public override void Start() => base.Start();
    public override void Update() => base.Update();

    public override void do_INIT()
    {
        base.do_INIT();
        // Index 0 of AnimationClipArray holds the fly-in clips; side index 1 is used for x <= 0
        // and 0 otherwise.
        this.setPathData(AI_HELICOPTER_BASE.PathType.MOVE_IN, this.AnimationClipArray[0][this.thisTransform.position.x <= 0 ? 1 : 0][0], this.temp_data[AI_HELICOPTER_MOVING.ITEM_ID_FORWARD_SPEED]);
        this.ai_status = AI_HELICOPTER_BASE.STATUS_FORWARD;
    }

    public override void do_FORWARD()
    {
        if (doMove())
        {
            this.aiAnimation.fixDirection(true);
            this.resetActionData();
            this.ai_status = AI_HELICOPTER_BASE.STATUS_WAIT_ATTACK;
        }
    }

    public override void do_WAIT_ATTACK()
    {
        // Keeps turning toward the target during the wait. The timer adds frame time until it
        // reaches ATTACK_WAIT_TIME, then the state moves to STATUS_ATTACK with fresh timers.
        SmoothLookAt(target.position);
        if (this.action_totaltime >= this.temp_data[AI_HELICOPTER_MOVING.ITEM_ID_ATTACK_WAIT_TIME])
        {
            this.resetActionData();
            this.ai_status = AI_HELICOPTER_BASE.STATUS_ATTACK;
        }
        else
        {
            this.action_totaltime += Time.deltaTime;
        }
    }

    public override void do_ATTACK()
    {
        SmoothLookAt(target.position);
        // Fires up to ATTACK_COUNT volleys of ATTACK_PERIOD seconds each. Within a volley, each
        // attack action entry fires once at its element 1 time and ends at its element 4 time with
        // addBullet. It fires left when element 0 is 0, right when it is 1, and calls fireLight
        // otherwise.
        if (this.attackCount < this.temp_data[AI_HELICOPTER_MOVING.ITEM_ID_ATTACK_COUNT])
        {
            if (this.action_totaltime >= this.temp_data[AI_HELICOPTER_MOVING.ITEM_ID_ATTACK_PERIOD])
            {
                this.attackHandler = false;
                this.resetActionData();
                ++this.attackCount;
            }
            else
            {
                this.action_time += Time.deltaTime;
                this.action_totaltime += Time.deltaTime;
                if (this.action_index < AI_Attack_Action.length)
                {
                    switch (this.action_status)
                    {
                        case 0:
                            this.tempArray = (UnityScript.Lang.Array)RuntimeServices.Coerce(this.AI_Attack_Action[this.action_index], typeof(UnityScript.Lang.Array));
                            this.temp_attack_action = AI_Base.ArrayConvertToFloat(this.tempArray);
                            ++this.action_status;
                            this.aiAnimation.readyFire();
                            break;
                        case 1:
                            if (!this.attackHandler && this.action_time >= this.temp_attack_action[1])
                            {
                                this.attackHandler = true;
                                // A shot blocked by checkAttackable is not retried, because
                                // attackHandler is already set.
                                if (this.checkAttackable())
                                {
                                    if (this.temp_attack_action[0] == 0)
                                    {
                                        this.aiAnimation.fireLightL();
                                        break;
                                    }
                                    if (this.temp_attack_action[0] == 1)
                                    {
                                        this.aiAnimation.fireLightR();
                                        break;
                                    }
                                    this.aiAnimation.fireLight();
                                    break;
                                }
                                break;
                            }
                            if (this.action_time >= this.temp_attack_action[4])
                            {
                                ++this.action_index;
                                this.action_status = 0;
                                this.action_time = 0;
                                this.attackHandler = false;
                                this.aiAnimation.addBullet();
                                break;
                            }
                            break;
                    }
                }
            }
        }
        else
        {
            // With all volleys done, goNext either roams again or starts the exit.
            this.goNext();
        }
    }

    public override void do_WITHDRAW()
    {
        // When the exit path finishes, the helicopter moves to STATUS_RUNAWAY instead of starting
        // a new cycle.
        if (doMove())
        {
            this.ai_status = AI_HELICOPTER_BASE.STATUS_RUNAWAY;
        }
    }

    public override void setWITHDRAW()
    {
        // Setting the count to its limit means goNext's increment exceeds it, so the exit path
        // starts immediately whatever the current state.
        this.attack_loop_count = (int)this.temp_data[AI_HELICOPTER_MOVING.ITEM_ID_ATTACK_LOOP_COUNT];
        this.goNext();
    }

    public override void goNext()
    {
        // The count is raised before the test: starting from 0, a loop count of 2 roams on the
        // first call and starts MOVE_OUT on the second.
        if (++this.attack_loop_count >= this.temp_data[AI_HELICOPTER_MOVING.ITEM_ID_ATTACK_LOOP_COUNT])
        {
            this.setPathData(AI_HELICOPTER_BASE.PathType.MOVE_OUT, this.AnimationClipArray[2][thisTransform.position.x <= 0 ? 1 : 0][0], this.temp_data[AI_HELICOPTER_MOVING.ITEM_ID_FORWARD_SPEED]);
            this.ai_status = AI_HELICOPTER_BASE.STATUS_WITHDRAW;
        }
        else
        {
            this.checkPathArea();
            // Picks a random clip within the area set by checkPathArea; the upper bound is
            // exclusive, so the index is valid when the area holds clips.
            int index = UnityEngine.Random.Range(0, AnimationClipArray[1][flyPathAreaIndex].Length);
            this.setPathData(AI_HELICOPTER_BASE.PathType.MOVE_AROUND, this.AnimationClipArray[1][flyPathAreaIndex][index], this.temp_data[AI_HELICOPTER_MOVING.ITEM_ID_FORWARD_SPEED]);
            this.resetALL();
            this.ai_status = AI_HELICOPTER_BASE.STATUS_FORWARD;
        }
    }

    public override void do_DEAD()
    {
        // && binds before ||, so a helicopter on MOVE_OUT is always removed outright, and one on
        // MOVE_IN only in STATUS_FORWARD.
        if (this.ai_status == AI_HELICOPTER_BASE.STATUS_FORWARD && pathTypeIndex == AI_HELICOPTER_BASE.PathType.MOVE_IN || pathTypeIndex == AI_HELICOPTER_BASE.PathType.MOVE_OUT)
        {
            this.do_Destroy();
        }
        else
        {
                        // Picks the crash clip by x: right of Die_X.x gives 1, from Die_X.y up to
                        // Die_X.x a random 0 or 1, and left of Die_X.y gives 0.
                        int index = thisTransform.position.x > Die_X.x ? 1 : (thisTransform.position.x >= Die_X.y ? UnityEngine.Random.Range(0, 2) : 0);
            this.setPathData(AI_HELICOPTER_BASE.PathType.DIE, this.AnimationClipArray[4][index][0], this.temp_data[AI_HELICOPTER_MOVING.ITEM_ID_CRASH_SPEED]);
            this.ai_status = AI_HELICOPTER_BASE.STATUS_DIE;
        }
    }
}
