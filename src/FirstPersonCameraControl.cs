/*
 * Places the camera at the tagged FirstPersonTarget and aims it along the target's forward after
 * Math.FlattenY. The view is pitched about the target's right axis by vertical mouse input, read
 * only while the cursor is locked.
 */
using UnityEngine;

public class FirstPersonCameraControl : CameraScript {
	float rotationY = 0F;

	public Transform target { get; set; }
	public float sensitivityY = 15F;
	public float minimumY = -60F;
	public float maximumY = 60F;

	void Awake() {
		target = Hierarchy.GetComponentWithTag<Transform>("FirstPersonTarget");
	}

	public override void GetPositionAndLookVector(ref Vector3 pos, ref Vector3 forward, ref Vector3 up) {
		float rotationX = Screen.lockCursor ? Input.GetAxis("Mouse Y") : 0f;

		// Pitch accumulates across calls and stays within minimumY..maximumY. With the defaults, 4
		// units of Mouse Y at sensitivity 15 reach the 60-degree limit.
		rotationY += rotationX * sensitivityY;
		rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);

		forward = Quaternion.AngleAxis(-rotationY, target.right) * Math.FlattenY(target.forward);
		up = Vector3.up;
		pos = target.position;
	}
}
