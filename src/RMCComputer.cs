/*
 * Each LateUpdate, unless isManagedExternally hands these calls to another script, the pelvis's
 * x/z offset from its start is recorded, optionally added to the root, then removed from the pose.
 * ComputeRootMotion must run before ResetPelvisPosition, or the offset reads as zero.
 */
using UnityEngine;

// Root motion: the pelvis bone's horizontal travel since the last compute, taken out of the pose.
public class RMCComputer : MonoBehaviour
{
	public Transform pelvis;
	public bool applyMotionToRootTransform;
	public bool isManagedExternally;
	public Vector3 deltaPosition;

	Vector3 start;

	void Start()
	{
		if (!isManagedExternally)
			Initialize();
	}

	void LateUpdate()
	{
		if (!isManagedExternally)
		{
			ComputeRootMotion();
			ResetPelvisPosition();
		}
	}

	public void Initialize()
	{
		start = pelvis.localPosition;
	}

	public void ComputeRootMotion()
	{
		Vector3 d = pelvis.localPosition - start;
		// Height stays in the pose: an offset of (0.2, 0.1, 0.5) gives (0.2, 0, 0.5).
		deltaPosition = new Vector3(d.x, 0f, d.z);
		if (applyMotionToRootTransform)
			transform.position += transform.TransformDirection(deltaPosition);
	}

	public void ResetPelvisPosition()
	{
		pelvis.localPosition = new Vector3(start.x, pelvis.localPosition.y, start.z);
	}
}
