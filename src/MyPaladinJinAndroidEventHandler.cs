/*
 * Turns point events into player coins: an updated balance above one is spent, the spend response
 * is credited to coins and saved, and the balance is queried again after an award or when the app
 * resumes.
 */
using System;
using UnityEngine;

[Serializable]
public class MyPaladinJinAndroidEventHandler : PaladinJinAndroidEventListener
{

	public override void getUpdatePointsEvent( int points )
	{

		base.getUpdatePointsEvent(points);

		// A balance of 0 or 1 is left unspent, so no spend request goes out.
		if (points > 1)
			PaladinJinViewer.consume(points, debug);
	}

	public override void getSpendPointsResponseEvent( int points )
	{
		base.getSpendPointsResponseEvent(points);

		changePointtoMoney(points);
	}	

	public override void changePointtoMoney (int points)
	{
                ConstInstance.updatePlayerCoin(points);
                ConstInstance.writeFile();
		new PaladinJinAndroidManager().getUpdateMoney();
	}
	
	public override void getAwardPointsResponseEvent (string param)
	{
		base.getAwardPointsResponseEvent (param);
		PaladinJinViewer.getBalance(debug);
		
	}

	public override void OnApplicationPause(bool pause)
	{
		if (Debug.isDebugBuild) Debug.Log("OnApplicationPause():" + pause);

		if (!pause && ConstInstance.usePaladinJinOfferWall)
			PaladinJinViewer.getBalance(debug);
	}



}
