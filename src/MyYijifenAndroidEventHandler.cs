/*
 * Converts an Android offer-wall balance into in-game cash. A balance report triggers consuming
 * the points, and the consume response credits the amount it returns. The credit also saves the
 * player file and refreshes the shown money. Awards and app resume start a new balance query.
 */
using UnityEngine;

public class MyYijifenAndroidEventHandler : YijifenAndroidEventListener {
    
    public override void getUpdatePointsEvent( int points ) {
        base.getUpdatePointsEvent( points );
        
        // Only balances above 1 are consumed, so a balance of exactly 1 stays on the offer wall.
        if ( points > 1 ) YijifenViewer.consume( points, Debug.isDebugBuild );
    }
    
    public override void getSpendPointsResponseEvent( int points ) {
        base.getSpendPointsResponseEvent( points );
        
        // Credits the amount the response reports rather than a stored copy.
        changePointtoMoney( points );
    }
    
    public override void changePointtoMoney( int points ) {
        ConstInstance.updatePlayerCash( points );
        
        ConstInstance.writeFile( );
        
        (new YijifenAndroidManager()).getUpdateMoney( );
    }
    
    public override void getAwardPointsResponseEvent( string param ) {
        base.getAwardPointsResponseEvent( param );
        
        YijifenViewer.getBalance( Debug.isDebugBuild );
    }
    
    public override void OnApplicationPause(bool pause) {
        if ( Debug.isDebugBuild ) Debug.Log("OnApplicationPause():"+pause);
        
        if ( !pause ) {
            if ( ConstInstance.useYijifenOfferWall ) YijifenViewer.getBalance( Debug.isDebugBuild );
        }
    }
    
    
}
