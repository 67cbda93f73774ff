/*
 * Each frame, sends number keys 1 to 4 to the linked special move input as slots 0 to 3.
 */
using UnityEngine;

[AddComponentMenu("Controller/SpecialMove")]
public class SpecialMoveController : BaseController {
	public SpecialMoveInput specialMoveInput;

	private void Update() {
		// Keys are checked independently, so several pressed in one frame are all forwarded, in
		// order.
		if (Input.GetKeyDown(KeyCode.Alpha1)) {
			specialMoveInput.SetSpecialMoveInput(0);
		}
		if (Input.GetKeyDown(KeyCode.Alpha2)) {
			specialMoveInput.SetSpecialMoveInput(1);
		}
		if (Input.GetKeyDown(KeyCode.Alpha3)) {
			specialMoveInput.SetSpecialMoveInput(2);
		}
		if (Input.GetKeyDown(KeyCode.Alpha4)) {
			specialMoveInput.SetSpecialMoveInput(3);
		}
	}
}
