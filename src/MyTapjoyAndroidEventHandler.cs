/*
 * Turns points earned on an Android offer wall into in-game cash. A balance query reports points,
 * and any positive balance is spent in full and remembered. The spend response then credits that
 * amount, saves the player file and resets the counter. Earning points or resuming the app starts
 * a new balance query.
 */
using UnityEngine;

/// Tapjoy and offer wall

public class MyTapjoyAndroidEventHandler : TapjoyAndroidEventListener {
    public int serverPoints = 0;
    
    public override void getUpdatePointsEvent( int points ) {
        base.getUpdatePointsEvent( points );
        if ( points > 0 ) {
            TapjoyAndroid.spendTapPoints( points );
            // Kept until the spend response arrives, because that response carries only a string;
            // for example, a balance of 50 is spent and later credited as 50 cash.
            serverPoints = points;
        }
    }
    
    public override void getSpendPointsResponseEvent( string param ) {
        base.getSpendPointsResponseEvent( param );
        
        changePointtoMoney( serverPoints );
        
        serverPoints = 0;
    }
    
    public override void changePointtoMoney( int point ) {
        ConstInstance.updatePlayerCash( point );
        
        ConstInstance.writeFile( );
        
        (new TapjoyAndroidManager()).getUpdateMoney( );
    }
    
    public override void earnedTapPointsEvent( string param ) {
        base.earnedTapPointsEvent( param );
        TapjoyAndroid.getTapPoints( );
    }
    
    public override void OnApplicationPause(bool pause) {
        if ( Debug.isDebugBuild ) Debug.Log("OnApplicationPause():"+pause);
        
        if ( !pause ) {
            // Resuming re-queries the balance so points earned outside the app are collected.
            if ( ConstInstance.useTapJoy ) TapjoyAndroid.getTapPoints( );
        }
    }
    
}
