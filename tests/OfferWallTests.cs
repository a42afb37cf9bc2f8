using System.IO;
using UnityEngine;
using Xunit;

public class OfferWallTests : EngineTest
{
	public OfferWallTests()
	{
		TapjoyAndroid.balance = YijifenViewer.balance = PaladinJinViewer.balance = TNKViewer.Instance.balance = 0;
		ConstInstance.useTapJoy = ConstInstance.useTNKOfferWall = ConstInstance.useYijifenOfferWall = ConstInstance.usePaladinJinOfferWall = true;
		Stage.CreateConstInstance();
	}

	public override void Dispose()
	{
		ConstInstance.useTapJoy = ConstInstance.useTNKOfferWall = ConstInstance.useYijifenOfferWall = ConstInstance.usePaladinJinOfferWall = false;
		base.Dispose();
	}

	/// <summary>
	/// Adds one handler per wall, each on a game object named after its wall; tests that need a
	/// single handler call Add directly so they can hold on to it.
	/// </summary>
	static void Handlers()
	{
		Add<MyTapjoyAndroidEventHandler>("Tapjoy");
		Add<MyTNKAndroidEventHandler>("TNK");
		Add<MyYijifenAndroidEventHandler>("Yijifen");
		Add<MyPaladinJinAndroidEventHandler>("PaladinJin");
	}

	[Fact]
	public void Resuming_the_app_turns_each_walls_points_into_saved_cash_or_coins_once()
	{
		Handlers();
		TapjoyAndroid.balance = YijifenViewer.balance = PaladinJinViewer.balance = TNKViewer.Instance.balance = 50;

		// Four walls at 50 each are expected to give 150 cash and 50 coins, so three walls pay
		// cash and one pays coins. The second resume must find every balance at zero and add
		// nothing.
		StandIn.ApplicationPause(false);
		Frames(3);
		StandIn.ApplicationPause(false);
		Frames(3);

		Assert.Equal(150, ConstInstance.playerCash);
		Assert.Equal(50, ConstInstance.playerCoin);
		Assert.Equal(0, TapjoyAndroid.balance + YijifenViewer.balance + PaladinJinViewer.balance + TNKViewer.Instance.balance);
		// The credited cash must also reach the save file as the line cash=150.
		Assert.Contains("cash=150", File.ReadAllLines(ConstInstance.savePath));
	}

	[Fact]
	public void Nothing_is_asked_while_paused_or_with_the_wall_off_and_one_point_is_not_consumed()
	{
		Handlers();
		TapjoyAndroid.balance = YijifenViewer.balance = PaladinJinViewer.balance = TNKViewer.Instance.balance = 50;
		// Pausing, then resuming with every wall switched off, must credit nothing at all.
		StandIn.ApplicationPause(true);
		ConstInstance.useTapJoy = ConstInstance.useTNKOfferWall = ConstInstance.useYijifenOfferWall = ConstInstance.usePaladinJinOfferWall = false;
		StandIn.ApplicationPause(false);
		Frames(3);
		Assert.Equal(0, ConstInstance.playerCash + ConstInstance.playerCoin);

		// Tapjoy stays off here, and each other wall holds a single point; the expected sum of 3
		// afterwards means no single point was taken.
		ConstInstance.useTNKOfferWall = ConstInstance.useYijifenOfferWall = ConstInstance.usePaladinJinOfferWall = true;
		YijifenViewer.balance = PaladinJinViewer.balance = TNKViewer.Instance.balance = 1;
		StandIn.ApplicationPause(false);
		Frames(3);
		Assert.Equal(0, ConstInstance.playerCash + ConstInstance.playerCoin);
		Assert.Equal(3, YijifenViewer.balance + PaladinJinViewer.balance + TNKViewer.Instance.balance);
	}

	[Fact]
	public void Tapjoy_credits_a_spend_once_and_asks_again_when_points_are_earned()
	{
		var tapjoy = Add<MyTapjoyAndroidEventHandler>("Tapjoy");
		TapjoyAndroid.balance = 1;
		StandIn.ApplicationPause(false);
		Frames(3);
		// The spend response is fed by hand; the expected cash of 1 is the Tapjoy balance set
		// before the resume.
		tapjoy.getSpendPointsResponseEvent("0");
		Assert.Equal(1, ConstInstance.playerCash);

		TapjoyAndroid.balance = 7;
		// An earned-points event makes the handler ask again, so 7 more cash arrives over the next
		// frames, giving 8.
		tapjoy.earnedTapPointsEvent("7");
		Frames(3);
		Assert.Equal(8, ConstInstance.playerCash);
	}

	[Fact]
	public void Yijifen_and_PaladinJin_ask_again_on_an_award()
	{
		var yijifen = Add<MyYijifenAndroidEventHandler>("Yijifen");
		var paladin = Add<MyPaladinJinAndroidEventHandler>("PaladinJin");
		YijifenViewer.balance = PaladinJinViewer.balance = 20;

		// Each award response triggers another request; one wall pays its 20 as cash and the other
		// as coins.
		yijifen.getAwardPointsResponseEvent("20");
		paladin.getAwardPointsResponseEvent("20");
		Frames(3);

		Assert.Equal(20, ConstInstance.playerCash);
		Assert.Equal(20, ConstInstance.playerCoin);
	}

	[Fact]
	public void The_WP_store_handler_removes_itself()
	{
		var store = Add<MyWPStoreEventHandler>("WPStore");
		StandIn.PlayFrame();
		// Unity's bool conversion of a destroyed object is false, so this checks the handler
		// destroyed its own game object within one frame.
		Assert.False(store.gameObject);
	}
}
