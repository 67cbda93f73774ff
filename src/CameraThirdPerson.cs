/*
 * A third-person camera script that places the camera at an offset expressed in the target's local
 * axes. It aims at a second local offset from the target, using world up. When the object is
 * selected in the editor, both points are drawn as spheres.
 */
using UnityEngine;

public class CameraThirdPerson : CameraScript
{
	public Transform target;
	public Vector3 positionOffset = new Vector3(2.5f, 4.0f, 2.0f);
	public Vector3 aimOffset = Vector3.zero;
	
	public override void GetPositionAndLookVector(ref Vector3 pos, ref Vector3 forward, ref Vector3 up)
	{
		// Returning early leaves pos, forward and up as the caller passed them, so the camera
		// keeps its previous pose while the cursor is unlocked.
		if (!Screen.lockCursor)	// Cursor not locked if we're in a GUI
			return;
		
		pos = target.position + TranslateOffset(positionOffset);
		forward = target.position + TranslateOffset(aimOffset) - pos;
		up = Vector3.up;
	}
	
	private Vector3 TranslateOffset(Vector3 localOffset)
	{
		// The offset is applied along the target's axes, so (2.5, 4, 2) means 2.5 along right, 4
		// along up and 2 along forward.
		return target.right * localOffset.x + target.up * localOffset.y + target.forward * localOffset.z;
	}
	
	/// <summary>
	/// Draw gizmos when camera is selected.
	/// </summary>
	private void OnDrawGizmosSelected()
	{
		if (target == null)
			return;
		
		Gizmos.color = Color.yellow;
		var pos = target.position + TranslateOffset(positionOffset);
		Gizmos.DrawSphere(pos, 0.1f);
		Gizmos.color = Color.red;
		pos = target.position + TranslateOffset(aimOffset);
		Gizmos.DrawSphere(pos, 0.1f);
	}
}
