/*
 * Sidestep behaviour driven by the combat input's sidestep value, which CombatController sets to
 * -1, 0 or 1.
 */
using UnityEngine;

public class BM_Sidestep : AI_Behaviour {

    public CombatInput combatInput;
    public FocusInput focusInput;
    public EnemyAwarenessInput enemyAwareness;

    public A_Sidestep sidestepAction;
    public A_Focus focusAction;

    /// <summary>
    /// While a sidestep runs, the behaviour stays valid unless the action can be interrupted and
    /// attack input has arrived. When idle, it is valid for any nonzero sidestep, such as -1 or 1.
    /// </summary>
    public override bool IsValid () {
        if ( sidestepAction.isBusy ) {
            if ( sidestepAction.canInterrupt && combatInput.hasAttackInput )
                return false;

            return true;
        }
		
        return !(combatInput.sidestep == 0);
    }

    protected override void OnActivate () {
        // The sidestep starts before base activation and is stopped before base deactivation.
        // Behave keeps passing the current sidestep value each tick.
        sidestepAction.Sidestep (combatInput.sidestep);

        base.OnActivate ();
    }

    protected override void OnDeactivate () {
        sidestepAction.StopSidestep ();

        base.OnDeactivate ();
    }

    public override void Behave () {
        base.Behave ();

        sidestepAction.Sidestep (combatInput.sidestep);
        focusAction.LookInDirection (focusInput.lookDirection);
    }
}
