/*
 * Reads the attack button and the horizontal and vertical axes each frame, and writes attack type,
 * block and sidestep into the shared CombatInput. Attacks use a charge timer: releasing before
 * CHARGE_THRESHOLD gives a standard punch, and holding past it gives a charged punch. Disabling
 * clears all three inputs so no attack, block or sidestep stays set.
 */
using UnityEngine;

public class CombatController : BaseController {

    public const string ATTACK_BUTTON = "Fire1";
    public const string BLOCK_AXIS = "Vertical";

    protected const float CHARGE_THRESHOLD = 0.2f;

    public CombatInput input;

    private Timer chargeTimer;

    protected override void OnDisable () {
        input.SetAttackType (AttackType.NONE);
        input.SetBlock (false);
        input.SetSidestep (0);
    }

    protected void Update () {
        GetAttackInput ();

        // Block is the unsmoothed vertical axis pushed below -0.5.
        bool block = Input.GetAxisRaw (BLOCK_AXIS) < -0.5f;
        input.SetBlock (block);

        float horizontal = Input.GetAxis ( "Horizontal" );
        float sidestep = 0;

        // Any horizontal value beyond 0.1 either way becomes exactly 1 or -1; for example, -0.4
        // gives -1. Smaller values give 0.
        if ( Mathf.Abs( horizontal ) > 0.1f ) {
            sidestep = Mathf.Sign ( horizontal );
        }

        input.SetSidestep ( (int)sidestep );
    }

    private void GetAttackInput () {
        GetNewInput ();
    }

    private void GetOldInput () {
        AttackType attack = AttackType.NONE;

        if ( Input.GetButton (ATTACK_BUTTON) ) {
            attack = chargeTimer.expired ? AttackType.CHARGED_PUNCH : AttackType.STANDARD_PUNCH;
        }
        else {
            chargeTimer = new Timer (CHARGE_THRESHOLD, true);
        }

        input.SetAttackType (attack);
    }

    /// <summary>
    /// A press restarts the timer and gives NONE that frame. A release before expiry gives
    /// STANDARD_PUNCH, and a release after expiry gives NONE. A button still held after expiry
    /// gives CHARGED_PUNCH each frame; for example, a 0.3 s hold passes the 0.2 s threshold.
    /// </summary>
    private void GetNewInput () {
        AttackType attack = AttackType.NONE;

        if ( Input.GetButtonDown (ATTACK_BUTTON) ) {
            chargeTimer = new Timer (CHARGE_THRESHOLD, true);
        }
        else if ( Input.GetButtonUp (ATTACK_BUTTON) && !chargeTimer.expired ) {
            attack = AttackType.STANDARD_PUNCH;
        }
        else if ( Input.GetButton (ATTACK_BUTTON) && chargeTimer.expired ) {
            attack = AttackType.CHARGED_PUNCH;
        }

        input.SetAttackType (attack);
    }
}
