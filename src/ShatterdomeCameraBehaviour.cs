/*
 * Mouse-look camera that turns the view only a limited amount around a fixed base direction.
 * OnStartMoving captures the base transform's forward vector, and each look query adds mouse
 * movement to stored yaw and pitch, clamps them, and rotates that captured direction.
 */
using UnityEngine;

public class ShatterdomeCameraBehaviour : CameraScript
{
	public float sensitivityX = 15f;
	public float sensitivityY = 15f;

	public float minimumX = -10f;
	public float maximumX = 10F;

	public float minimumY = -10f;
	public float maximumY = 10F;
	
	private float rotationY = 0f;
	private float rotationX = 0f;
	
	public Transform baseTransform;
	
	private Vector3 baseForward = Vector3.zero;
	
	public override void OnStartMoving()
	{
		base.OnStartMoving();
		Debug.Log("starting main");
		
		baseForward = baseTransform.forward;
	}
	
	public override void GetPositionAndLookVector(ref Vector3 pos, ref Vector3 forward, ref Vector3 up)
	{
  		// Example: a Mouse X of 0.5 times sensitivity 15 adds 7.5 degrees. The running total is
  		// clamped to the ±10 range, so further motion in that direction changes nothing.
  		rotationX += Input.GetAxis("Mouse X") * sensitivityX;
		rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
  		
  		rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
		rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
		
  		forward = Quaternion.Euler(-rotationY, rotationX, 0) * baseForward;
  		up = baseTransform.up;  		
	}
	
	public override void GetFieldOfView(ref float fov)
	{
	}
}
