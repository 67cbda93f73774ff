/*
 * Valid while the player's special move is active. The player's SpecialMoveManager is taken from
 * the robot handle when the player-entered-scene event fires. That event is subscribed only while
 * this component is enabled, and until it fires IsValid returns false.
 */
using UnityEngine;

public class BM_IdleWhenPlayerSpecialMove : AI_Behaviour {

    private SpecialMoveManager playerSpecialMoveManager;

    private void OnEnable () {
        GameEvents.onPlayerEnteredScene.Subscribe ( OnPlayerEnteredScene );
    }

    private void OnPlayerEnteredScene ( RobotHandle roboHandle, BundleLoader.BundleHandle bunHandle ) {
        playerSpecialMoveManager = roboHandle.gameObject.GetComponentInChildren<SpecialMoveManager> ();
    }

    public override bool IsValid () {
        if ( playerSpecialMoveManager == null ) { return false; }
    
        return playerSpecialMoveManager.moveActive;
    }

    private void OnDisable () {
        GameEvents.onPlayerEnteredScene.Unsubscribe ( OnPlayerEnteredScene );
    }

}
