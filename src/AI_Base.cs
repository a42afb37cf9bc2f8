using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Base of every NPC AI. GameControl adds the AI component named in LevelData.NPC_AI_NAME and
/// hands it the profile, the AI data, the spawn point and the wave's hostage weight; the AI data
/// variant is a list of numbers (temp_data) followed by the attack rows and the wait rows.
/// The attack starts on the AI's second frame and stops when the game ends.
/// </summary>
[Serializable]
public class AI_Base : MonoBehaviour
{
	[NonSerialized]
	public static GameControlBase gameControl;

	[NonSerialized] public Array AI_Data;
	[NonSerialized] public float[] temp_data = new float[0];
	[NonSerialized] public Array AI_Attack_Action = new Array();
	[NonSerialized] public Array tempArray;
	[NonSerialized] public float[] temp_attack_action;
	[NonSerialized] public float action_time;
	[NonSerialized] public float action_totaltime;
	[NonSerialized] public int action_index;
	[NonSerialized] public int action_status;
	[NonSerialized] public bool attackHandler;
	[NonSerialized] public int attackCount;
	[NonSerialized] public int attack_loop_count;
	[NonSerialized] public bool isContinuedLook;

	[NonSerialized] public EnemyWayPoint curWayPoint;
	public ModelHP hpScript;
	[NonSerialized] public Transform target;
	public AIAnimation aiAnimation;
	[NonSerialized] public int enemyWayPointID;
	[NonSerialized] public Vector3 target_waypointPosition;
	public bool isflashable;
	public float flashedTimeMin;
	public float flashedTimeReduction;
	public int NpcID;
	[NonSerialized] public int[] Npc_Profile_Data;
	public bool isDynamic;
	public float waveAttackHostageWeight;
	/// <summary>Hit points that shots which missed the player left on the stage.</summary>
	[NonSerialized] public int stageHitPoints;

	protected int wayPointIdx = -1;
	protected bool isReverseRoute;
	bool isAttackStarted;
	int framesRun;

	/// <summary>The leading numbers of an AI data row (an attack row's cells) as floats.</summary>
	public static float[] ArrayConvertToFloat(Array data)
	{
		var values = new List<float>();
		for (int i = 0; i < data.length && !(data[i] is System.Array) && !(data[i] is Array); i++)
			values.Add(RuntimeServices.UnboxSingle(data[i]));
		return values.ToArray();
	}

	public virtual void Start()
	{
		if (!hpScript) hpScript = GetComponent<ModelHP>();
		if (!aiAnimation) aiAnimation = GetComponent<AIAnimation>();
		if (!target) target = playerTransform();
	}

	public virtual void Update()
	{
		if (!isAttackStarted && ++framesRun > 1 && gameControl && gameControl.gameStatus == GameControlBase.GAME_STATUS_RUN)
		{
			isAttackStarted = true;
			start_Attack();
		}
	}

	protected Transform playerTransform()
	{
		if (gameControl && gameControl.playerModel) return gameControl.playerModel.transform;
		Camera main = Camera.main;
		return main ? main.transform : transform;
	}

	public virtual void setProfile(int[] profile)
	{
		Npc_Profile_Data = profile;
	}

	/// <summary>Reads the variant of the profile's AI data: temp_data, then the attack and wait rows.</summary>
	public virtual void setAIData(int variant)
	{
		AI_Data = LevelData.getAIData(Npc_Profile_Data[(int)NPC_PROFILE_POS.AI_DATA], variant);
		temp_data = ArrayConvertToFloat(AI_Data);
		var rows = new List<Array>();
		for (int i = temp_data.Length; i < AI_Data.length; i++)
		{
			var table = new Array();
			foreach (object r in (Array)RuntimeServices.Coerce(AI_Data[i], typeof(Array))) table.Add(RuntimeServices.Coerce(r, typeof(Array)));
			rows.Add(table);
		}
		AI_Attack_Action = rows.Count > 0 ? rows[0] : new Array();
		setWaitActions(rows.Count > 1 ? rows[1] : new Array());
	}

	protected virtual void setWaitActions(Array rows) { }

	public virtual void setWayPoint(int pointIdx)
	{
		wayPointIdx = pointIdx;
		enemyWayPointID = pointIdx / 100;
		curWayPoint = EnemyWayPoint.Find(pointIdx);
		if (curWayPoint) transform.position = curWayPoint.transform.position;
	}

	public virtual int getWayPointIdx()
	{
		return wayPointIdx;
	}

	public virtual void setDynamic(bool dynamic)
	{
		isDynamic = dynamic;
	}

	public virtual void setWaveAttackHostageWeight(float weight)
	{
		waveAttackHostageWeight = weight;
	}

	public virtual EnemyWayPoint Find(int routeID, int index)
	{
		return EnemyWayPoint.Find(routeID * 100 + index);
	}

	public virtual EnemyWayPoint FindEnd(int routeID)
	{
		EnemyWayPoint end = null, next;
		for (int i = 0; (next = Find(routeID, i)); i++) end = next;
		return end;
	}

	public virtual void setWaypoint(bool isReverse)
	{
		setWaypoint(isReverse, true);
	}

	/// <summary>Heads for curWayPoint, then along the route (backwards when isReverse); withRange adds the point's random range.</summary>
	public virtual void setWaypoint(bool isReverse, bool withRange)
	{
		isReverseRoute = isReverse;
		target_waypointPosition = curWayPoint.transform.position;
		if (withRange) target_waypointPosition.x += UnityEngine.Random.Range(-curWayPoint.randomRange, curWayPoint.randomRange);
	}

	public virtual void PickNextWaypoint(bool isReverse)
	{
		isReverseRoute = isReverse;
		int index = wayPointIdx % 100;
		if (curWayPoint) index = curWayPoint.pointID % 100;
		EnemyWayPoint next = Find(enemyWayPointID, index + (isReverse ? -1 : 1));
		if (next)
		{
			curWayPoint = next;
			target_waypointPosition = next.transform.position;
		}
	}

	/// <summary>Walks toward the waypoint at speed; true once the last point of the route is reached.</summary>
	public virtual bool doMove(float speed)
	{
		Vector3 pos = Vector3.MoveTowards(transform.position, target_waypointPosition, speed * Time.deltaTime);
		RotateTowards(target_waypointPosition);
		transform.position = pos;
		if (pos != target_waypointPosition) return false;
		EnemyWayPoint before = curWayPoint;
		PickNextWaypoint(isReverseRoute);
		return curWayPoint == before;
	}

	public virtual void RotateTowards(Vector3 position)
	{
		Vector3 d = position - transform.position;
		if (d.x != 0 || d.z != 0) transform.rotation = Quaternion.Euler(0, (float)(Math.Atan2(d.x, d.z) * 180.0 / Math.PI), 0);
	}

	public virtual void resetActionData()
	{
		action_time = 0;
		action_totaltime = 0;
		action_index = 0;
		action_status = 0;
	}

	public virtual void resetALL()
	{
		resetActionData();
		attackHandler = false;
		attackCount = 0;
	}

	/// <summary>A shot that hits: the player loses HP (not in god mode) and the game ends at 0.</summary>
	public virtual void applyDamage(float damage)
	{
		if (!gameControl || gameControl.isGodMode || gameControl.gameStatus != GameControlBase.GAME_STATUS_RUN) return;
		gameControl.playerInfo.updateHP(-(int)damage);
		gameControl.updateGUI();
		if (gameControl.playerInfo.hp <= 0)
		{
			gameControl.gameResult = GAME_RESULT.LEVEL_FAIL;
			gameControl.doGameOver();
		}
	}

	public virtual void applyStageHitPoint(int points)
	{
		stageHitPoints += points;
	}

	public virtual void start_Attack() { }
	public virtual void stop_Attack() { }
	public virtual void do_INIT() { }
	public virtual void do_ENTER() { }
	public virtual void do_FORWARD() { }
	public virtual void do_HELP() { }
	public virtual void do_HIT() { }
	public virtual void do_AFRAID() { }
	public virtual void do_THANKS() { }
	public virtual void do_WITHDRAW() { }
	public virtual void do_WAIT_ATTACK() { }
	public virtual void do_ATTACK() { }
	public virtual void goNext() { }
	public virtual void setWITHDRAW() { }

	/// <summary>Leaves the screen alive: counted as an escape.</summary>
	public virtual void do_RUNAWAY()
	{
		gameControl.eraseNpc(gameObject);
		destroyWithDeadObject();
	}

	protected void destroyWithDeadObject()
	{
		if (hpScript && hpScript.deadObject) Destroy(hpScript.deadObject);
		Destroy(gameObject);
	}

	/// <summary>Death on the ground: the dead model takes the NPC's place.</summary>
	public virtual void do_DEAD()
	{
		if (hpScript && hpScript.deadObject)
		{
			hpScript.deadObject.transform.position = transform.position;
			hpScript.deadObject.SetActive(true);
		}
		Destroy(gameObject);
	}

	public virtual void setTargetStatus(int status) { }
	public virtual int getTargetStatus() { return 0; }
	public virtual bool GetUpMove(float speed) { return true; }
	public virtual bool GetDownMove(float speed) { return true; }
	public virtual void setKidnapper(AI_KIDNAPPER_LIFT kidnapper) { }
	public virtual void saveKidnappedPos() { }
	public virtual void setKidnappedPos() { }
	public virtual void setKidnapperDead() { }
	public virtual void setWithdraw() { }
	public virtual void setWithdrawStatus() { }
}
