/*
 * Valid while this character's special move is active and that move freezes characters. When the
 * player enters the scene, the manager is found by searching parent transforms for an Entity and
 * then its children for a SpecialMoveManager. Before that, IsValid returns false.
 */
using UnityEngine;

public class BM_SpecialMove : AI_Behaviour {

    private SpecialMoveManager manager;

    private void OnEnable () {
        GameEvents.onPlayerEnteredScene.Subscribe ( OnPlayerEnteredScene );
    }

    private void OnPlayerEnteredScene ( RobotHandle roboHandle, BundleLoader.BundleHandle bunHandle ) {
        manager = Hierarchy.GetComponentInParents<Entity> (transform).GetComponentInChildren<SpecialMoveManager> ();
    }

    public override bool IsValid () {
        if ( manager == null ) { return false; }

        return manager.moveActive ? manager.currentMove.freezeCharacters : false;
    }

    private void OnDisable () {
        GameEvents.onPlayerEnteredScene.Unsubscribe ( OnPlayerEnteredScene );
    }

}
