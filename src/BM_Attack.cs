/*
 * Stays valid while the combat action is busy or attack input exists. Each tick it passes the
 * attack type to the combat action and turns toward the look direction, except while the action is
 * charging.
 */
using UnityEngine;

public class BM_Attack : AI_Behaviour {

    public CombatInput combatInput;
    public FocusInput focusInput;

    public A_Combat combatAction;
    public A_Focus focusAction;

    public override bool IsValid () {
        return combatAction.isBusy || combatInput.hasAttackInput;
    }

    public override void Behave () {
        base.Behave ();

        combatAction.Attack (combatInput.attackType);

        if ( !combatAction.charging )
            focusAction.LookInDirection (focusInput.lookDirection);
    }

    protected override void OnActivate () {
        base.OnActivate ();

        // On activation the combat action is passed AttackType.NONE before any Behave tick.
        combatAction.Attack (AttackType.NONE);
    }

    protected override void OnDeactivate () {
        base.OnDeactivate ();

        // Deactivation stops any attack in progress.
        combatAction.StopAttack ();
    }
}
