/*
 * A camera script that reports the pose its transform had at Awake, ignoring the incoming values;
 * position and rotation can be reassigned later.
 */
using UnityEngine;

public class CameraFixedPosition : CameraScript {

	public Vector3 position {
		get; set;	
	}
	public Quaternion rotation {
		get; set;
	}
	
	void Awake(){
		position = transform.position;
		rotation = transform.rotation;
	}
	
	public override void GetPositionAndLookVector(ref Vector3 pos, ref Vector3 forward, ref Vector3 up)
	{
		pos = position;
		forward = rotation * Vector3.forward;
		up = rotation * Vector3.up;
	}
}
