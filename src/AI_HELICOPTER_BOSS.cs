/*
 * Runs a boss helicopter as a per-frame state machine over ai_status, with a health phase and an
 * attack mode layered on top. resetAIMode picks the mode from the phase, loads that mode's data,
 * moves the helicopter to a mirrored waypoint position and sets STATUS_INIT. do_INIT then starts
 * either a fly-in path or, after a real-time pause, a fast pass. In MOVING mode do_FORWARD,
 * do_WAIT_ATTACK, do_ATTACK and goNext alternate firing and roaming until the loop count runs out,
 * after which do_WITHDRAW flies out and calls resetAIMode again. In RUNNING_ATTACK mode Update
 * advances the pass path while the firing states run, and calls resetAIMode when the path ends.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Boss helicopter driven by currentAIStep (health phase 0..2) and currentAIMode (MOVING: fly in,
/// hover and fire; RUNNING_ATTACK: fast passes across the screen). Each finished pass or withdrawal
/// re-enters resetAIMode, which picks the next mode from the phase.
/// </summary>
[Serializable]
public class AI_HELICOPTER_BOSS : AI_HELICOPTER_BASE
{
    /// <summary>
    /// Has no initializer, so it holds 0 and forward speed is read from temp_data[0]; the other
    /// ITEM_ID fields index temp_data from 1 to 5.
    /// </summary>
    [NonSerialized]
    private static int ITEM_ID_FORWARD_SPEED;
    /// <summary>
    /// Set at the start of each pass to whether the helicopter began at x &gt; 0; do_DEAD compares
    /// it with the current side to choose between a crash path and instant removal.
    /// </summary>
    private bool isGoRight;
    private Helicopter_Boss_Mode currentAIMode;
    private int currentAIStep;
    /// <summary>
    /// Real time, in seconds since startup, that resetAIMode stamps when phase 2 enters
    /// RUNNING_ATTACK; do_INIT measures the pause before a pass from it.
    /// </summary>
    private float timePass;
    /// <summary>
    /// Seconds of unscaled real time do_INIT waits after timePass before a pass starts, because it
    /// is compared with Time.realtimeSinceStartup.
    /// </summary>
    private float RunAttackIntervalTime;

    public AI_HELICOPTER_BOSS()
    {
        isGoRight = true;
        currentAIMode = Helicopter_Boss_Mode.MOVING;
        RunAttackIntervalTime = 1.5f;
    }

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

    public override void Start()
    {
        base.Start();
        // Chooses the first mode only after base.Start has run; it is MOVING because currentAIStep
        // starts at 0.
        this.resetAIMode();
    }

    public override void resetPosition()
    {
        // Offset is drawn uniformly within plus or minus the waypoint's randomRange on x and
        // randomRangeY on y, with z left at 0.
        randomRange = new Vector3(UnityEngine.Random.Range(-curWayPoint.randomRange, curWayPoint.randomRange), UnityEngine.Random.Range(-curWayPoint.randomRangeY, curWayPoint.randomRangeY), 0);
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("randomRange = " + randomRange);
        Vector3 position = curWayPoint.transform.position;
        // Mirrors the waypoint onto the side the helicopter is on now: with the waypoint at x = 5
        // and the helicopter at x = -2, the base x becomes -5. An x of exactly 0 counts as the
        // left side.
        float x = thisTransform.position.x <= 0 ? -Mathf.Abs(position.x) : Mathf.Abs(position.x);
        thisTransform.position = new Vector3(x, position.y, position.z) + randomRange;
    }

    public override bool checkHP()
    {
        // Phase 2 is final, so the method returns false without checking or logging.
        if (currentAIStep == 2) return false;
        // Example: 60 of 100 HP gives 0.6, which is below 0.7 but not below 0.35, so phase 0
        // becomes 1 and true is returned.
        float hpFraction = hpScript.getHP() / hpScript.getOriginalHP();
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning(name + " getHitEvent() HP%=" + hpFraction * 100);
        // Below 0.35 the phase is 2, below 0.7 it is at least 1; a fall past both in one check
        // moves phase 0 straight to 2.
        if (currentAIStep < 2 && hpFraction < 0.35f)
        {
            currentAIStep = 2;
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning(name + "checkHP() 狀態改變:" + currentAIStep);
            return true;
        }
        if (currentAIStep < 1 && hpFraction < 0.7f)
        {
            currentAIStep = 1;
            if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.LogWarning(name + "checkHP() 狀態改變:" + currentAIStep);
            return true;
        }
        return false;
    }

    public override void resetAIMode()
    {
        switch (this.currentAIStep)
        {
            case 0:
                this.currentAIMode = Helicopter_Boss_Mode.MOVING;
                break;
            case 1:
                // Unity's integer Random.Range excludes the upper bound, so this yields 0 or 1,
                // meaning MOVING or RUNNING_ATTACK with equal chance; it relies on the enum order.
                this.currentAIMode = (Helicopter_Boss_Mode)UnityEngine.Random.Range(0, 2);
                break;
            case 2:
                this.currentAIMode = Helicopter_Boss_Mode.RUNNING_ATTACK;
                this.timePass = Time.realtimeSinceStartup;
                break;
        }
        if (UnityEngine.Debug.isDebugBuild) UnityEngine.Debug.Log("resetAIMode() currentAIMode = " + currentAIMode);
        // Passes the mode's ordinal (0 for MOVING, 1 for RUNNING_ATTACK) before the calls below
        // and the later states read temp_data.
        this.setAIData((int)this.currentAIMode);
        this.resetALL();
        this.attack_loop_count = 0;
        this.resetPosition();
        // Set last, after the counters and position are reset, so the next state step runs do_INIT
        // for the new mode.
        this.ai_status = AI_HELICOPTER_BASE.STATUS_INIT;
    }

    public override void start_Attack()
    {
        // In a pass, firing restarts in WAIT_ATTACK with fresh action timers; a dead helicopter is
        // left as it is.
        if (this.currentAIMode == Helicopter_Boss_Mode.RUNNING_ATTACK)
        {
            if (this.ai_status == AI_HELICOPTER_BASE.STATUS_DIE) return;
            base.start_Attack();
            this.resetActionData();
            this.ai_status = AI_HELICOPTER_BASE.STATUS_WAIT_ATTACK;
        }
        else
        {
            base.start_Attack();
        }
    }

    public override void stop_Attack()
    {
        // A stop request is ignored outside RUNNING_ATTACK and once the helicopter is dead.
        if (this.currentAIMode != Helicopter_Boss_Mode.RUNNING_ATTACK) return;
        if (this.ai_status == AI_HELICOPTER_BASE.STATUS_DIE) return;
        this.resetActionData();
        this.ai_status = AI_HELICOPTER_BASE.STATUS_IDLE;
    }

    public override void Update()
    {
        // During a pass the path is advanced here rather than in do_FORWARD, so the firing states
        // can run at the same time. doMove is evaluated last and only when the earlier tests pass;
        // a true result ends the pass with a phase check and a new mode.
        if (this.currentAIMode == Helicopter_Boss_Mode.RUNNING_ATTACK
            && ai_status >= AI_HELICOPTER_BASE.STATUS_FORWARD
            && this.ai_status != AI_HELICOPTER_BASE.STATUS_DIE
            && this.doMove())
        {
            this.checkHP();
            this.resetAIMode();
        }
        // Runs on every frame, including the one in which resetAIMode has just set STATUS_INIT.
        base.Update();
    }

    public override void do_INIT()
    {
        base.do_INIT();
        if (this.currentAIMode == Helicopter_Boss_Mode.MOVING)
        {
            // Index 0 holds the fly-in clips; the side index is 1 for x <= 0 and 0 otherwise.
            this.setPathData(AI_HELICOPTER_BASE.PathType.MOVE_IN, this.AnimationClipArray[0][this.thisTransform.position.x <= 0 ? 1 : 0][0], this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_FORWARD_SPEED]);
            this.isAttackableRight = false;
            this.isAttackableLeft = false;
            this.isContinuedLook = false;
            this.ai_status = AI_HELICOPTER_BASE.STATUS_FORWARD;
        }
        else
        {
            // Returning here leaves the status at STATUS_INIT, so base.do_INIT and this check
            // repeat each frame until more than 1.5 s of real time have passed since timePass.
            if (this.currentAIMode != Helicopter_Boss_Mode.RUNNING_ATTACK || Time.realtimeSinceStartup - this.timePass <= this.RunAttackIntervalTime) return;
            // Index 3 holds the pass clips: a helicopter at x > 0 takes clip [3][0], otherwise
            // [3][1].
            this.isGoRight = this.thisTransform.position.x > 0.0;
            this.setPathData(AI_HELICOPTER_BASE.PathType.RUNNING_ATTACK, this.AnimationClipArray[3][this.isGoRight ? 0 : 1][0], this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_FORWARD_SPEED]);
            this.isAttackableRight = false;
            this.isAttackableLeft = false;
            this.isContinuedLook = true;
            this.ai_status = AI_HELICOPTER_BASE.STATUS_FORWARD;
        }
    }

    public override void do_FORWARD()
    {
        // Only MOVING paths are advanced here. When doMove reports true, the timers reset and the
        // hover wait begins.
        if (currentAIMode != Helicopter_Boss_Mode.MOVING || !doMove()) return;
        resetActionData();
        ai_status = AI_HELICOPTER_BASE.STATUS_WAIT_ATTACK;
    }

    public override void do_WAIT_ATTACK()
    {
        if (currentAIMode == Helicopter_Boss_Mode.MOVING)
        {
            SmoothLookAt(target.position);
        }
        // The timer accumulates frame time. With a wait time of 2 at 60 frames per second, about
        // 120 frames pass before STATUS_ATTACK. The frame that reaches the limit resets the timers
        // instead of adding to them.
        if (this.action_totaltime >= this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_ATTACK_WAIT_TIME])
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
        if (this.currentAIMode == Helicopter_Boss_Mode.MOVING)
            SmoothLookAt(target.position);
        // Fires ATTACK_COUNT volleys, each lasting ATTACK_PERIOD seconds. Within a volley,
        // action_index steps through the AI_Attack_Action entries, and once it passes the last
        // entry the rest of the period only counts time.
        if (this.attackCount < this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_ATTACK_COUNT])
        {
            if (this.action_totaltime >= this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_ATTACK_PERIOD])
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
                            // Each entry is read as a float array: element 0 picks the side,
                            // element 1 the time within the entry at which it fires, and element 4
                            // the time at which the entry ends.
                            this.tempArray = (UnityScript.Lang.Array)RuntimeServices.Coerce(this.AI_Attack_Action[this.action_index], typeof(UnityScript.Lang.Array));
                            this.temp_attack_action = AI_Base.ArrayConvertToFloat(this.tempArray);
                            ++this.action_status;
                            this.aiAnimation.readyFire();
                            break;
                        case 1:
                            // attackHandler limits each entry to at most one shot. If
                            // checkAttackable fails, the shot is skipped but still counts as
                            // taken.
                            if (!this.attackHandler && this.action_time >= this.temp_attack_action[1])
                            {
                                this.attackHandler = true;
                                if (this.checkAttackable())
                                {
                                    // A value of 0 fires the left light, 1 the right, and any
                                    // other value calls fireLight.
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
                                // A phase change in mid-volley pushes attackCount and
                                // attack_loop_count to their limits, so on the next frame firing
                                // ends through the else branch below.
                                if (this.checkHP())
                                {
                                    this.attackCount = (int)this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_ATTACK_COUNT];
                                    this.attack_loop_count = (int)this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_ATTACK_LOOP_COUNT];
                                    break;
                                }
                                break;
                            }
                            break;
                    }
                }
            }
        }
        else
        {
            if (this.currentAIMode == Helicopter_Boss_Mode.MOVING)
            {
                // A phase change here also maxes the loop count, so goNext withdraws at once. With
                // a loop count of 3, the count is set to 3, goNext raises it to 4, and MOVE_OUT
                // starts.
                int previousStep = this.currentAIStep;
                this.checkHP();
                if (previousStep != this.currentAIStep) this.attack_loop_count = (int)this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_ATTACK_LOOP_COUNT];
                this.goNext();
            }
            else if (++this.attack_loop_count < this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_ATTACK_LOOP_COUNT])
            {
                this.ai_status = AI_HELICOPTER_BASE.STATUS_WAIT_ATTACK;
                this.resetALL();
            }
        }
    }

    /// <summary>
    /// Reached after goNext starts MOVE_OUT. When that path ends, the boss picks a fresh mode and
    /// continues instead of leaving.
    /// </summary>
    public override void do_WITHDRAW()
    {
        if (this.doMove())
        {
            this.checkHP();
            this.resetAIMode();
        }
    }

    public override void do_DEAD()
    {
        if (this.currentAIMode == Helicopter_Boss_Mode.MOVING)
        {
            // && binds before ||, so MOVE_OUT always leads to instant removal, while MOVE_IN does
            // so only in STATUS_FORWARD.
            if (this.ai_status == AI_HELICOPTER_BASE.STATUS_FORWARD && pathTypeIndex == AI_HELICOPTER_BASE.PathType.MOVE_IN || pathTypeIndex == AI_HELICOPTER_BASE.PathType.MOVE_OUT)
            {
                this.do_Destroy();
            }
            else
            {
                // Index 4 holds the crash clips. With Die_X = (3, -3): x = 4 gives clip 1, x = 0 a
                // random 0 or 1, and x = -5 clip 0.
                int index = thisTransform.position.x > Die_X.x ? 1 : (thisTransform.position.x >= Die_X.y ? UnityEngine.Random.Range(0, 2) : 0);
                this.setPathData(AI_HELICOPTER_BASE.PathType.DIE, this.AnimationClipArray[4][index][0], this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_CRASH_SPEED]);
                this.ai_status = AI_HELICOPTER_BASE.STATUS_DIE;
            }
        }
        else
        {
            // A crash path is used only while the helicopter is still on the side where the pass
            // began; once it has crossed x = 0 it is removed at once.
            if (isGoRight)
            {
                if (thisTransform.position.x > 0)
                {
                    this.setPathData(AI_HELICOPTER_BASE.PathType.DIE, this.AnimationClipArray[4][1][0], this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_CRASH_SPEED]);
                    this.ai_status = AI_HELICOPTER_BASE.STATUS_DIE;
                    return;
                }
            }
            if (!isGoRight)
            {
                if (thisTransform.position.x < 0)
                {
                    this.setPathData(AI_HELICOPTER_BASE.PathType.DIE, this.AnimationClipArray[4][0][0], this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_CRASH_SPEED]);
                    this.ai_status = AI_HELICOPTER_BASE.STATUS_DIE;
                    return;
                }
            }
            do_Destroy();
        }
    }

    public override void goNext()
    {
        // The count is raised before the test. Starting from the 0 set by resetAIMode, a loop
        // count of 3 gives two MOVE_AROUND paths and then MOVE_OUT on the third call.
        if (++this.attack_loop_count >= this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_ATTACK_LOOP_COUNT])
        {
            // Index 2 holds the exit clips, chosen by side as in do_INIT.
            this.setPathData(AI_HELICOPTER_BASE.PathType.MOVE_OUT, this.AnimationClipArray[2][thisTransform.position.x <= 0 ? 1 : 0][0], this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_FORWARD_SPEED]);
            this.ai_status = AI_HELICOPTER_BASE.STATUS_WITHDRAW;
        }
        else
        {
            this.checkPathArea();
            // Picks one of the roaming clips in the area that checkPathArea set; that area must
            // hold at least one clip.
            int index = UnityEngine.Random.Range(0, AnimationClipArray[1][flyPathAreaIndex].Length);
            this.setPathData(AI_HELICOPTER_BASE.PathType.MOVE_AROUND, this.AnimationClipArray[1][flyPathAreaIndex][index], this.temp_data[AI_HELICOPTER_BOSS.ITEM_ID_FORWARD_SPEED]);
            this.resetALL();
            this.ai_status = AI_HELICOPTER_BASE.STATUS_FORWARD;
        }
    }

    /// <summary>
    /// The order matters: resetAIMode casts 0 and 1 to these values and passes the ordinal to
    /// setAIData.
    /// </summary>
    [Serializable]
    public enum Helicopter_Boss_Mode
    {
        MOVING,
        RUNNING_ATTACK,
    }
}
