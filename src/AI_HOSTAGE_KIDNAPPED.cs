 /*
  * Drives a hostage carried up and later down on a lift, paired with an AI_KIDNAPPER_LIFT given
  * through setKidnapper. It rises with GetUpMove to a waypoint and waits in STATUS_HELP. When the
  * kidnapper dies it waves, then descends with GetDownMove toward the withdraw waypoint and leaves
  * through STATUS_RUNAWAY. The hostage and the kidnapper tell each other of a death through
  * setKidnapperDead and setHostageDead. The base class's attack registration is switched off, and
  * a save counts only if the kidnapper died.
  */
 using UnityEngine;
using System;

[Serializable]
public class AI_HOSTAGE_KIDNAPPED : AI_HOSTAGE_BASE
{

    [NonSerialized]
    public static int ITEM_ID_LIFT_SPEED;
    /// <summary>
    /// Seconds since the current lift move began, used as the Lerp factor for x and z. A value of 0
    /// means savePos has yet to be captured.
    /// </summary>
    private float moveCnt;
    private Vector3 savePos;
    private bool isKidnapperAlive;
    private AI_KIDNAPPER_LIFT kidnapperAI;
    /// <summary>
    /// Vector3.zero here means no position has been saved.
    /// </summary>
    private Vector3 kidnappedPos;

    public AI_HOSTAGE_KIDNAPPED()
    {
        this.isKidnapperAlive = true;
        this.kidnappedPos = Vector3.zero;
    }

    static  AI_HOSTAGE_KIDNAPPED()
    {
    }

    public override void Start()
    {
        base.Start();
        this.savePos = this.transform.position;
        // Removing the CharacterController leaves the position to the direct transform writes in
        // this class.
        CharacterController cc = this.gameObject.GetComponent(typeof(CharacterController)) as CharacterController;
        if (cc) {
            UnityEngine.Object.Destroy(cc);
        }
        this.aiAnimation.setMoveAction(AIAnimation_Hostage.ANIMATION_LIFT_MOVE_KIDNAPPED);
        this.aiAnimation.setIdleAction(AIAnimation_Hostage.ANIMATION_IDLE_KIDNAPPED);
        this.aiAnimation.setDeadAction(AIAnimation_Hostage.ANIMATION_DEAD_KIDNAPPED);
        this.aiAnimation.setFlashedAction(AIAnimation_Hostage.ANIMATION_FLASHED_KIDNAPPED);
        this.aiAnimation.setFlashResumeAction(AIAnimation_Hostage.ANIMATION_FLASH_RESUME_KIDNAPPED);
        this.aiAnimation.setAnimatorCullingModeAlways();
    }

    /// <summary>
    /// Left empty so the base class neither registers this hostage with gameControl nor sets
    /// isLeaving.
    /// </summary>
    public override void start_Attack()
    {
    }

    public override void stop_Attack()
    {
    }

    public override void do_INIT()
    {
        this.PickNextWaypoint(false);
        this.aiAnimation.Play(this.aiAnimation.getState(AIAnimation_Hostage.ANIMATION_LIFT_MOVE_KIDNAPPED));
        this.ai_status = AI_HOSTAGE_BASE.STATUS_FORWARD;
        Vector3 pos = this.transform.position;
        // The hostage and its target both shift by x -0.4 and z +0.5, so the lift path keeps its
        // shape with that offset.
        pos.x = pos.x - 0.4f;
        this.transform.position = pos;
        pos = this.transform.position;
        pos.z = pos.z + 0.5f;
        this.transform.position = pos;
        this.target_waypointPosition.x = this.target_waypointPosition.x - 0.4f;
        this.target_waypointPosition.z = this.target_waypointPosition.z + 0.5f;
    }

    public override void do_FORWARD()
    {
        if (this.GetUpMove(this.temp_data[ITEM_ID_LIFT_SPEED])) {
            this.ai_status = AI_HOSTAGE_BASE.STATUS_HELP;
            // If the kidnapper died during the ride, setKidnapperDead runs now. The status is
            // already STATUS_HELP, which is inside its 3 to 6 range, so the hostage waves at once.
            if (this.isKidnapperAlive) {
                this.aiAnimation.Play(this.aiAnimation.getState(AIAnimation_Hostage.ANIMATION_IDLE_KIDNAPPED));
                this.aiAnimation.fixDirection(true);
            }
            else {
                this.setKidnapperDead();
            }
        }
    }

    public override void do_HELP()
    {
    }

    public override void do_THANKS()
    {
        // The wave plays to the end, then the withdraw descent starts.
        this.RotateTowards(this.target.position);
        if (!this.aiAnimation.isPlaying()) {
            this.setWithdrawStatus();
        }
    }

    public override void do_WITHDRAW()
    {
        if (this.GetDownMove(this.temp_data[ITEM_ID_LIFT_SPEED])) {
            this.ai_status = AI_HOSTAGE_BASE.STATUS_RUNAWAY;
        }
    }

    public override void do_RUNAWAY()
    {
        AI_Base.gameControl.eraseNpc(this.gameObject);
        // A save counts only when the kidnapper is dead. A withdraw while the kidnapper lives
        // removes the hostage without counting.
        if (!this.isKidnapperAlive) {
            AI_Base.gameControl.updateHostageSave();
        }
        if (this.hpScript.deadObject) {
            UnityEngine.Object.Destroy(this.hpScript.deadObject);
        }
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public override void do_DEAD()
    {
        // Tells the kidnapper first, before the base class unregisters the hostage and counts the
        // kill.
        if (this.kidnapperAI) {
            this.kidnapperAI.setHostageDead();
        }
        base.do_DEAD();
    }

    public override bool GetUpMove(float speed)
    {
        Vector3 pos;
        // Height rises at speed units per second and is clamped at the target height. For example,
        // speed 2 from y 0 to a target y of 4 takes 2 seconds.
        if (this.transform.position.y < this.target_waypointPosition.y) {
            float change = this.transform.position.y + speed * UnityEngine.Time.deltaTime;
            pos = this.transform.position;
            pos.y = change;
            this.transform.position = pos;
            if (this.transform.position.y >= this.target_waypointPosition.y) {
                change = this.target_waypointPosition.y;
                pos = this.transform.position;
                pos.y = change;
                this.transform.position = pos;
            }
        }
        // The start point is captured on the first call of a move, so x and z interpolate from
        // where the move began.
        if (this.moveCnt == 0) {
            this.savePos = this.transform.position;
        }
        // moveCnt grows by deltaTime and Lerp clamps it at 1, so x and z reach the target after 1
        // second regardless of speed. In the example above they arrive while y is still about 2.
        float x = UnityEngine.Mathf.Lerp(this.savePos.x, this.target_waypointPosition.x, this.moveCnt);
        pos = this.transform.position;
        pos.x = x;
        this.transform.position = pos;
        float z = UnityEngine.Mathf.Lerp(this.savePos.z, this.target_waypointPosition.z, this.moveCnt);
        pos = this.transform.position;
        pos.z = z;
        this.transform.position = pos;
        this.moveCnt += UnityEngine.Time.deltaTime;
        // Finishing depends only on height. The position then snaps to the whole target and
        // moveCnt resets for the next move. If the hostage starts at or above the target height,
        // this returns true on the first call.
        if (this.transform.position.y >= this.target_waypointPosition.y) {
            this.moveCnt = 0;
            this.transform.position = this.target_waypointPosition;
            return true;
        }
        return false;
    }

    public override bool GetDownMove(float speed)
    {
        Vector3 pos;
        // Mirrors GetUpMove: height falls toward the target and is clamped there, while x and z
        // follow the same one-second Lerp from savePos.
        if (this.transform.position.y > this.target_waypointPosition.y) {
            float change = this.transform.position.y - speed * UnityEngine.Time.deltaTime;
            pos = this.transform.position;
            pos.y = change;
            this.transform.position = pos;
            if (this.transform.position.y <= this.target_waypointPosition.y) {
                change = this.target_waypointPosition.y;
                pos = this.transform.position;
                pos.y = change;
                this.transform.position = pos;
            }
        }
        if (this.moveCnt == 0) {
            this.savePos = this.transform.position;
        }
        float x = UnityEngine.Mathf.Lerp(this.savePos.x, this.target_waypointPosition.x, this.moveCnt);
        pos = this.transform.position;
        pos.x = x;
        this.transform.position = pos;
        float z = UnityEngine.Mathf.Lerp(this.savePos.z, this.target_waypointPosition.z, this.moveCnt);
        pos = this.transform.position;
        pos.z = z;
        this.transform.position = pos;
        this.moveCnt += UnityEngine.Time.deltaTime;
        if (this.transform.position.y <= this.target_waypointPosition.y) {
            this.moveCnt = 0;
            this.transform.position = this.target_waypointPosition;
            return true;
        }
        return false;
    }

    public override void setKidnapper(AI_KIDNAPPER_LIFT _kidnapperAI)
    {
        this.kidnapperAI = _kidnapperAI;
    }

    public override void saveKidnappedPos()
    {
        this.kidnappedPos = this.transform.position;
    }

    public override void setKidnappedPos()
    {
        // A kidnapped position saved exactly at the origin counts as unsaved and is not restored.
        if (this.kidnappedPos != Vector3.zero) {
            this.transform.position = this.kidnappedPos;
        }
    }

    public override void setKidnapperDead()
    {
        // The flag is cleared in every status, but the reaction happens only from STATUS_HELP up
        // to just before STATUS_WITHDRAW. In earlier statuses, do_FORWARD checks the flag when the
        // hostage arrives.
        this.isKidnapperAlive = false;
        if (this.ai_status >= AI_HOSTAGE_BASE.STATUS_HELP && this.ai_status < AI_HOSTAGE_BASE.STATUS_WITHDRAW) {
        // Logged only in development builds.
        if (UnityEngine.Debug.isDebugBuild) {
                UnityEngine.Debug.LogWarning(this.name + "->setKidnapperDead");
            }
            this.setKidnappedPos();
            this.aiAnimation.Play(this.aiAnimation.getState(AIAnimation_Hostage.ANIMATION_WAVE_KIDNAPPED));
            this.ai_status = AI_HOSTAGE_BASE.STATUS_THANKS;
        }
    }

    public override void setWithdraw()
    {
        // Snaps back to the saved kidnapped position, if there is one, before the descent starts.
        this.setKidnappedPos();
        this.setWithdrawStatus();
    }

    public override void setWithdrawStatus()
    {
        // First undoes the fixDirection(true) set on reaching STATUS_HELP.
        this.aiAnimation.fixDirection(false);
        this.curWayPoint = this.Find(this.enemyWayPointID, 0);

        if (this.curWayPoint)
        {
            this.setWaypoint(false, false);
            // The lift-move animation plays again for the descent in do_WITHDRAW.
            this.aiAnimation.Play(this.aiAnimation.getState(AIAnimation_Hostage.ANIMATION_LIFT_MOVE_KIDNAPPED));
            this.ai_status = AI_HOSTAGE_BASE.STATUS_WITHDRAW;
        }
        else // 퇴각경로가 없는 경우
        {
            this.ai_status = AI_HOSTAGE_BASE.STATUS_RUNAWAY;
        }
    }
}
