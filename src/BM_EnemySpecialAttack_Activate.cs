/// <summary>
/// Valid while the enemy special move input has an attack. Activation and every later tick both
/// pass the input's attack type to the manager's Activate.
/// </summary>
public class BM_EnemySpecialAttack_Activate : AI_Behaviour {

    public EnemySpecialMoveManager specialMoveManager;
    public EnemySpecialMoveInput specialMoveInput;

    public override bool IsValid () {
        return specialMoveInput.hasAttackInput;
    }

    protected override void OnActivate () {
        specialMoveManager.Activate (specialMoveInput.attackType);
    }

    public override void Behave () {
        specialMoveManager.Activate (specialMoveInput.attackType);
    }
}
