using System;

/// <summary>
/// The mission events' targets: an event whose counter in missionEventAct (indexed by the event
/// id) reaches its target is complete, its reward waiting (state 2).
/// </summary>
public static class MissionData
{
	/// <summary>Targets by event id (0 kills by weapon, 9 items picked up, 12 civilians and hostages escaped ...).</summary>
	public static int[] targets = { 50, 30, 20, 10, 5, 20, 10, 3, 5, 20, 10, 5, 3, 10, 10, 10 };

	public static int getTarget(MissionEvent e)
	{
		return targets[e.eventID];
	}

	public static MissionEvent[] checkMissionEventCompleted(MissionEvent[] events, int[] counters)
	{
		foreach (MissionEvent e in events)
		{
			if (!e.getHasMissionEvent() || e.eventState != 0) continue;
			e.number = counters[e.eventID];
			if (e.number >= getTarget(e)) e.eventState = 2;
		}
		return events;
	}
}
