/*
 * Holds the shared state machine for hostage NPCs. Update calls base.Update, then dispatches to
 * the do_ handler for the current ai_status, and subclasses override those handlers. start_Attack
 * and stop_Attack register and unregister the hostage with gameControl and track whether it can be
 * targeted. stop_Attack acts only once because it sets isLeaving. Leaving through do_RUNAWAY
 * counts a save, while do_DEAD counts a kill.
 */
using System;

[Serializable]
public class AI_HOSTAGE_BASE : AI_Base
{

    /// <summary>
    /// STATUS_INIT has no initializer, so it is 0 and the values run from 0 to 9. STATUS_INTERRUPT
    /// has no branch in Update, so that status does nothing there.
    /// </summary>
    [NonSerialized]
    protected static int STATUS_INIT;
    [NonSerialized]
    protected static int STATUS_ENTER = 1;
    [NonSerialized]
    protected static int STATUS_FORWARD = 2;
    [NonSerialized]
    protected static int STATUS_HELP = 3;
    [NonSerialized]
    protected static int STATUS_HIT = 4;
    [NonSerialized]
    protected static int STATUS_AFRAID = 5;
    [NonSerialized]
    protected static int STATUS_THANKS = 6;
    [NonSerialized]
    protected static int STATUS_WITHDRAW = 7;
    [NonSerialized]
    protected static int STATUS_RUNAWAY = 8;
    [NonSerialized]
    protected static int STATUS_INTERRUPT = 9;
    /// <summary>
    /// These are the values kept in targetedStatus. TARGET_UNAVAILABLE is 0.
    /// </summary>
    [NonSerialized]
    public static int TARGET_UNAVAILABLE;
    [NonSerialized]
    public static int TARGET_AVAILABLE = 1;
    [NonSerialized]
    public static int TARGET_ATTACK = 2;
    protected int ai_status;
    /// <summary>
    /// stop_Attack sets this and this class never clears it. After that, both start_Attack and
    /// stop_Attack do nothing.
    /// </summary>
    protected bool isLeaving;
    protected int targetedStatus;

    public AI_HOSTAGE_BASE()
    {
        this.ai_status = AI_HOSTAGE_BASE.STATUS_INIT;
        this.targetedStatus = AI_HOSTAGE_BASE.TARGET_UNAVAILABLE;
    }

    public override void Start()
    {
        base.Start();
        // temp_data is filled only when AI_Data is present. Subclasses index it by their ITEM_ID
        // values.
        if (AI_Data != null) {
            this.temp_data = AI_Base.ArrayConvertToFloat(this.AI_Data);
        }
        // Snaps to the current waypoint only if one is set.
        if (this.curWayPoint) {
            this.transform.position = this.curWayPoint.transform.position;
        }
    }

    public override void start_Attack()
    {
        if (!this.isLeaving) {
            this.targetedStatus = AI_HOSTAGE_BASE.TARGET_AVAILABLE;
            AI_Base.gameControl.updateHostage(true, this);
        }
    }

    public override void stop_Attack()
    {
        if (!this.isLeaving) {
            this.isLeaving = true;
            this.targetedStatus = AI_HOSTAGE_BASE.TARGET_UNAVAILABLE;
            AI_Base.gameControl.updateHostage(false, this);
        }
    }

    public override void Update()
    {
        base.Update();
        {
            // Only one handler runs per frame, so a handler that changes ai_status takes effect on
            // the next Update.
            int status = (this.ai_status);
            if (status == AI_HOSTAGE_BASE.STATUS_INIT) {
                this.do_INIT();
            }
            else if (status == AI_HOSTAGE_BASE.STATUS_ENTER) {
                this.do_ENTER();
            }
            else if (status == AI_HOSTAGE_BASE.STATUS_FORWARD) {
                this.do_FORWARD();
            }
            else if (status == AI_HOSTAGE_BASE.STATUS_HELP) {
                this.do_HELP();
            }
            else if (status == AI_HOSTAGE_BASE.STATUS_HIT) {
                this.do_HIT();
            }
            else if (status == AI_HOSTAGE_BASE.STATUS_AFRAID) {
                this.do_AFRAID();
            }
            else if (status == AI_HOSTAGE_BASE.STATUS_THANKS) {
                this.do_THANKS();
            }
            else if (status == AI_HOSTAGE_BASE.STATUS_WITHDRAW) {
                this.do_WITHDRAW();
            }
            else if (status == AI_HOSTAGE_BASE.STATUS_RUNAWAY) {
                this.do_RUNAWAY();
            }
        }
    }

    public override void do_INIT()
    {
    }

    public override void do_ENTER()
    {
    }

    public override void do_FORWARD()
    {
    }

    public override void do_HELP()
    {
    }

    public override void do_HIT()
    {
    }

    public override void do_AFRAID()
    {
    }

    public override void do_THANKS()
    {
    }

    public override void do_WITHDRAW()
    {
    }

    public override void do_RUNAWAY()
    {
        // Unregisters the NPC from gameControl and counts a save. It then destroys the dead
        // object, if there is one, and finally this object.
        AI_Base.gameControl.eraseNpc(this.gameObject);
        AI_Base.gameControl.updateHostageSave();
        if (this.hpScript.deadObject) {
            UnityEngine.Object.Destroy(this.hpScript.deadObject);
        }
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public override void do_DEAD()
    {
        // Unregisters the hostage and counts a kill before the base class's death handling runs.
        AI_Base.gameControl.updateHostage(false, this);
        AI_Base.gameControl.updateHostageKill();
        base.do_DEAD();
    }

    public override void setTargetStatus(int _targetedStatus)
    {
        this.targetedStatus = _targetedStatus;
    }

    public override int getTargetStatus()
    {
        return this.targetedStatus;
    }

}
