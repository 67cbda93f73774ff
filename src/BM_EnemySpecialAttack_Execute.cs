/// <summary>
/// Runs while the enemy special move manager reports an active move. Each tick it turns toward the
/// look direction and passes the current attack type to Activate again. Deactivation calls
/// Deactivate on the manager.
/// </summary>
public class BM_EnemySpecialAttack_Execute : AI_Behaviour {

    public EnemySpecialMoveManager specialMoveManager;
    public EnemySpecialMoveInput specialMoveInput;

    public FocusInput focusInput;
    public A_Focus focusAction;

    public override bool IsValid () {
        return specialMoveManager.specialMoveActive;
    }

    public override void Behave () {
        base.Behave ();

        focusAction.LookInDirection (focusInput.lookDirection);

        specialMoveManager.Activate (specialMoveInput.attackType);
    }

    protected override void OnDeactivate () {
        base.OnDeactivate ();

        specialMoveManager.Deactivate ();
    }
}
