
/// <summary>
/// The mission events' targets: an event whose counter in missionEventAct (indexed by the event
/// id) reaches its target is complete, its reward waiting (state 2) until claimed.
/// </summary>
public static class MissionData
{
	/// <summary>Targets by event id (0 kills by weapon, 9 items picked up, 12 civilians and hostages escaped ...).</summary>
	public static int[] targets = { 50, 30, 20, 10, 5, 20, 10, 3, 5, 20, 10, 5, 3, 10, 10, 10 };

	/// <summary>Rewards by event id, paid in the mission's reward kind (0 cash, 1 coin).</summary>
	public static int[] rewards = { 500, 300, 300, 200, 100, 300, 200, 50, 100, 300, 200, 100, 50, 200, 200, 200 };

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
