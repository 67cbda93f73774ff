/*
 * Feeds root motion into a CharacterController. When the RMCComputer is managed externally, Start
 * initializes it and LateUpdate computes motion, then resets the pelvis. If motion is not applied
 * to the root transform, the delta is turned to world space and passed to Move.
 */
using UnityEngine;

/// <summary>
/// Provides RootMotion controller compatibility.
/// </summary>
public class CharacterControllerRMC : MonoBehaviour {
    public RMCComputer rootMotion;
    public CharacterController characterController;
 
    protected void Start() {
		if (rootMotion.isManagedExternally) rootMotion.Initialize();
	}
 
	protected void LateUpdate() {
		if (rootMotion.isManagedExternally) {
			rootMotion.ComputeRootMotion();
			rootMotion.ResetPelvisPosition();
		}

        if (!rootMotion.applyMotionToRootTransform) {
            Vector3 _worldDeltaPosition = characterController.transform.TransformDirection(rootMotion.deltaPosition);
            characterController.Move(_worldDeltaPosition);
        }
    }
}
