/*
 * Drives a walking hostage. do_INIT sets the walk animation and targets the waypoint from FindEnd,
 * then do_FORWARD moves at the temp_data slot 0 speed until doMove reports arrival, and
 * STATUS_RUNAWAY lets the base class remove it.
 */
using System;

[Serializable]
public class AI_HOSTAGE : AI_HOSTAGE_BASE
{

    [NonSerialized]
    public static int ITEM_ID_FORWARD_SPEED;

    public AI_HOSTAGE()
    {
    }

    static  AI_HOSTAGE()
    {
    }

    public override void Start()
    {
        base.Start();
    }

    public override void stop_Attack()
    {
        // This check runs before base.stop_Attack sets isLeaving, so the wave plays only on the
        // first stop.
        if (!this.isLeaving) {
            this.aiAnimation.Play(this.aiAnimation.getState(AIAnimation_Hostage.ANIMATION_WAVE));
            this.ai_status = AI_HOSTAGE_BASE.STATUS_THANKS;
        }
        base.stop_Attack();
    }

    public override void do_INIT()
    {
        this.aiAnimation.setMoveAction(AIAnimation_Hostage.ANIMATION_WALK);
        this.curWayPoint = this.FindEnd(this.enemyWayPointID);
        this.setWaypoint(false);
        this.ai_status = AI_HOSTAGE_BASE.STATUS_FORWARD;
    }

    public override void do_FORWARD()
    {
        if (this.doMove(this.temp_data[ITEM_ID_FORWARD_SPEED])) {
            this.ai_status = AI_HOSTAGE_BASE.STATUS_RUNAWAY;
        }
    }

    public override void do_THANKS()
    {
        this.RotateTowards(this.target.position);
        // The hostage stays turned toward target until the wave animation ends, then resumes
        // walking.
        if (!this.aiAnimation.isPlaying()) {
            this.aiAnimation.Play("Walk");
            this.ai_status = AI_HOSTAGE_BASE.STATUS_FORWARD;
        }
    }

}
