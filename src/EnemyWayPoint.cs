using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Array = UnityScript.Lang.Array;

/// <summary>
/// A point of the level's enemy points. pointID is route * 100 + step; a point whose pointKind is
/// an NPC's point kind (level row column 19) is a spawn point for that NPC, and flags_AI_Type
/// (flags_AI_Type_Shield for shield enemies) holds one bit per AI the point allows.
/// </summary>
[Serializable]
public class EnemyWayPoint : MonoBehaviour
{
	[NonSerialized]
	public static Hashtable NpcIDHashtable = new Hashtable();
	static readonly Dictionary<int, EnemyWayPoint> points = new Dictionary<int, EnemyWayPoint>();

	public int pointID;
	public int pointKind = -1;
	public float randomRange;
	public float randomRangeY;
	public bool Follow_Camera;
	public int enableWave;
	public bool TwoWay_Support;
	public int TwoWay_Support_matchPoint;
	public int flags_AI_Type;
	public int flags_AI_Type_Shield;

	public virtual void Awake()
	{
		points[pointID] = this;
	}

	public virtual void OnDestroy()
	{
		if (points.TryGetValue(pointID, out EnemyWayPoint p) && p == this) points.Remove(pointID);
	}

	public static EnemyWayPoint Find(int id)
	{
		return points.TryGetValue(id, out EnemyWayPoint p) && p ? p : null;
	}

	/// <summary>Lists, for every NPC of the selected level, the spawn points of its point kind.</summary>
	public static void RebuildWaypointList()
	{
		NpcIDHashtable.Clear();
		int[] row = LevelData.getLevelData();
		for (int i = 0; i < row[LEVEL_DATA_COL.NPC_TYPE_COUNT]; i++) RebuildWaypointList(i, row);
	}

	/// <summary>Lists the spawn points of one NPC.</summary>
	public static void RebuildWaypointList(int npcIdx)
	{
		RebuildWaypointList(npcIdx, LevelData.getLevelData());
	}

	static void RebuildWaypointList(int npcIdx, int[] row)
	{
		int kind = LevelData.getNpcPointKind(row, npcIdx);
		var ids = new List<int>();
		foreach (EnemyWayPoint p in points.Values)
			if (p && p.pointKind == kind) ids.Add(p.pointID);
		ids.Sort();
		NpcIDHashtable[npcIdx] = new Array(ids);
	}

	/// <summary>The single-bit flags set in the AI flags, lowest first (4 is the run-attack AI).</summary>
	public static Array filterAIType(int flags)
	{
		var result = new Array();
		for (int bit = 1; bit > 0 && bit <= flags; bit <<= 1)
			if ((flags & bit) != 0) result.Add(bit);
		return result;
	}
}
