/// <summary>
/// Holds a block while the block input is set. The block action starts before base activation runs
/// and stops before base deactivation runs.
/// </summary>
public class BM_Block : AI_Behaviour {

    public CombatInput combatInput;
    public A_Block blockAction;

    public override bool IsValid () {
        return combatInput.block;
    }

    protected override void OnActivate () {
        blockAction.StartBlock ();

        base.OnActivate ();
    }

    protected override void OnDeactivate () {
        blockAction.StopBlock ();

        base.OnDeactivate ();
    }
}
