/*
 * Keeps this object at a fixed offset in the camera's local space and yaws it opposite the
 * camera's heading, keeping its own pitch and roll.
 */
using UnityEngine;

public class RotateWithCamera : MonoBehaviour {
	
	public Transform camTrans;

	private Vector3 cachedPos;

	void Start(){
		// Caches the offset in camera space so it follows camera movement.
		cachedPos = camTrans.InverseTransformPoint(transform.position);
	}
	
	public void ChangePosition(Vector3 pos) {
		transform.localPosition = pos;
		cachedPos = camTrans.InverseTransformPoint(pos);
	}

	void LateUpdate(){
		transform.position = camTrans.TransformPoint(cachedPos);

		Vector3 rotation = camTrans.rotation.eulerAngles;
		// Reverses the heading, e.g. camera yaw 30 gives -150.
		rotation.y -= 180;

		Vector3 selfRotation = transform.rotation.eulerAngles;
		transform.rotation = Quaternion.Euler(selfRotation.x, rotation.y, selfRotation.z);
	}
}
