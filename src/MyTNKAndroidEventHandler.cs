/*
 * Turns point events into player cash: a balance above one is spent, the spend response is added
 * to cash and saved, and resuming the app queries the balance again when the wall is enabled.
 */
using System;
using UnityEngine;

[Serializable]
public class MyTNKAndroidEventHandler : TNKAndroidEventListener
{

	public override void getUpdatePointsEvent( int points )
	{

		base.getUpdatePointsEvent(points);

		// Balances of 0 or 1 are not spent.
		if (points > 1)
			TNKViewer.Instance.consume(points, Debug.isDebugBuild);
	}

	public override void getSpendPointsResponseEvent( int points )
	{
		base.getSpendPointsResponseEvent(points);

		changePointtoMoney(points);
	}	

	public override void changePointtoMoney (int points)
	{
                ConstInstance.updatePlayerCash(points);
                // Writing after the update makes the saved file include the new cash.
                ConstInstance.writeFile();
		new TNKAndroidManager().getUpdateMoney();
	}
	
	public override void OnApplicationPause(bool pause)
	{
		if (Debug.isDebugBuild) Debug.Log("OnApplicationPause():" + pause);

		if (!pause && ConstInstance.useTNKOfferWall)
			TNKViewer.Instance.getBalance(Debug.isDebugBuild);
	}
	
}
