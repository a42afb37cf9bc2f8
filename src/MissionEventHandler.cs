using System;
using UnityEngine;

/// <summary>
/// The missions page: one line per mission event of ConstInstance.missionEventData with its
/// counter, target and state, and the claim of their rewards.
/// </summary>
[Serializable]
public class MissionEventHandler : MonoBehaviour
{
	public UILabel[] missionLabels = new UILabel[0];

	/// <summary>The page's claim: each completed mission's reward is paid by its kind (0 cash, 1 coin) and marked awarded; saved.</summary>
	public virtual void OnButtonReward(GameObject button)
	{
		foreach (MissionEvent e in ConstInstance.missionEventData)
		{
			if (!e.checkAward()) continue;
			if (e.rewardKind == 0) ConstInstance.updatePlayerCash(MissionData.rewards[e.eventID]);
			else ConstInstance.updatePlayerCoin(MissionData.rewards[e.eventID]);
			e.award();
		}
		ConstInstance.writeFile();
		showPage();
	}

	public virtual void showPage()
	{
		transform.parent.gameObject.SetActive(true);
		gameObject.SetActive(true);
		MissionEvent[] events = ConstInstance.missionEventData;
		for (int i = 0; i < missionLabels.Length; i++)
		{
			if (!missionLabels[i]) continue;
			bool has = i < events.Length && events[i].getHasMissionEvent() && !events[i].getIsHide();
			missionLabels[i].gameObject.SetActive(has);
			if (has)
				missionLabels[i].text = "Mission " + events[i].eventID + ": " + ConstInstance.missionEventAct[events[i].eventID] + "/" + MissionData.getTarget(events[i]) + (events[i].checkAward() ? " (reward)" : string.Empty);
		}
	}
}
