/*
 * Triggers a sprint attack when Up or W is pressed twice within doubleTapTime seconds. A press
 * outside a running window starts a new timer; a press while it runs triggers the attack.
 */
using UnityEngine;

[AddComponentMenu("Controller/SprintAttack")]
public class SprintAttackController : BaseController {
	public SprintAttackInput sprintAttackInput;
	private Timer doubleTapTimer;
	public float doubleTapTime = 0.2f;

	private void Update() {
	    if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W)) {
			if (!doubleTapTimer.expired) {
				SetSprintAttack();
			} else {
				// A triggering press doesn't restart the window, so a third quick press within it
				// triggers again.
				doubleTapTimer = new Timer(doubleTapTime);
			}
		}
	}

	private void SetSprintAttack() {
		sprintAttackInput.TriggerSprintAttack();
	}
}
