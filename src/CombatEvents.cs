/*
 * Event hub for attack, charge, damage and block notifications, where each On method raises the
 * matching event. Every event starts with an empty delegate, so raising it with no subscribers
 * does nothing instead of throwing. A_SprintAttack raises attack start, attack end and damage
 * dealt, and FocusController listens for attack start.
 */
using UnityEngine;
using System;

public class CombatEvents : MonoBehaviour {

    public event Action onAttackStarted = delegate { };
    public event Action onAttackEnded = delegate { };

    public event Action onChargeStarted = delegate { };
    public event Action onChargeEnded = delegate { };

    public event Action<DamageInfo> onDamageReceived = delegate { };
    public event Action<DamageInfo> onDamageDealt = delegate { };
    public event Action<DamageInfo> onBlocked = delegate { };

    public void OnAttackStarted () {
        onAttackStarted ();
    }

    public void OnAttackEnded () {
        onAttackEnded ();
    }

    public void OnChargeStarted () {
        onChargeStarted ();
    }

    public void OnChargeEnded () {
        onChargeEnded ();
    }

    public void OnDamageReceived ( DamageInfo damageInfo ) {
        onDamageReceived ( damageInfo );
    }

    public void OnDamageDealt ( DamageInfo damageInfo ) {
        onDamageDealt ( damageInfo );
    }

    public void OnBlocked ( DamageInfo damageInfo ) {
        onBlocked ( damageInfo );
    }

}
