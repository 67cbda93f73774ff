/*
 * Computes a third-person camera pose behind the object tagged Player each time the camera system
 * asks for one. Mouse X turns the orbit direction, clamped to maxAngleFromTarget from the player's
 * facing, and mouse Y moves the aim height between focusOffsetLow and focusOffsetHigh. The
 * position is the target plus a right/up/forward offset built from range, and its step from the
 * previous position is then damped by a CameraPotential field sample. Update finds the target
 * lazily and toggles the depth scale with the C key.
 */
using UnityEngine;
using System;

public class Camera3rdPersonRestricted : CameraScript {
	
	private const string	MOUSE_AXIS_X = "Mouse X";
	private const string	MOUSE_AXIS_Y = "Mouse Y";
	private const string	TARGET_TAG = "Player";
	
	private Transform target;
	public LayerMask collisionLayers;
	private float focusOffset = 0.0f;
	
	public Vector3 range = new Vector3(0.5f, 5.5f, -1.5f);
	
	public float mouseSensitivityHorizontal = 450.0f;
	public float mouseSensitivityVertical = 45.0f;
	public float maxAngleFromTarget = 45.0f;
	
	public float focusOffsetLow = 2.0f;
	public float focusOffsetHigh = 8.5f;
	
	public float fov = 60f;
	
	Vector3 collisionOffset = Vector3.zero;
	
	private float rangeScale = 1.4f;
	
	private int toggleNumber = 1;
	
	/// <summary>
	/// Multiplier from 0 to 1 on the sideways offset; it drops while the potential field pushes
	/// against the motion and otherwise recovers at 1 per second.
	/// </summary>
	private float redux = 1.0f;
	
	private Timer toggleTimer;
	
	CameraPotential potential;
	
	public bool hardReset;
	
	protected void Start()
	{
		potential = Hierarchy.GetComponentWithTag<CameraPotential>("CameraPotential");
	}
	
	protected void Update()
	{
		CheckTarget();
		
		// toggleNumber starts at 1, so the first C press selects 0 (rangeScale 1.0) and the next
		// press returns to 1 (1.4).
		if (Input.GetKeyUp(KeyCode.C))
		{
			toggleTimer = new Timer(2f);
			
			toggleNumber++;
			toggleNumber %= 2;
		
			switch (toggleNumber)
			{
			case 0:
				rangeScale = 1.0f;
				break;
			case 1:
				rangeScale = 1.4f;
				break;
			}
		}
	}
	
	private void CheckTarget()
	{
		if (target == null)
		{
			target = Hierarchy.GetComponentWithTag<Transform>(TARGET_TAG);
		}
	}
	
	public override void GetPositionAndLookVector (ref Vector3 pos, ref Vector3 forward, ref Vector3 up)
	{
		if (target == null)
		{
			return;
		}
		
		// the Prev Pos
		Vector3 prevPos = pos;
		
		// Only the term along forward is scaled: the default range.z of -1.5 becomes -2.1 at
		// rangeScale 1.4.
		Vector3 curRange = new Vector3(range.x, range.y, range.z * rangeScale);
		curRange.x *= redux;
		
		// Make CamOrbit ItsTransform's forward work across x,z plane
		Vector3 fwd = CalculateForward();
		// Take in account the player's forward with "fwd", "rightVector" and "upVector"
    	Vector3 posOffset = CalculatePositionOffset(fwd, curRange);

        // Set cam position to player + offset
        pos = target.position + posOffset;
		
		forward = CalculateLookDirection(fwd, curRange);
		
		// prevPos is the pose passed in, so the field damps the step taken this frame rather than
		// the absolute position.
		pos = CollisionForce(prevPos, pos);
		
        up = Vector3.up;
		
		Debug.DrawLine(pos, pos + forward * 100, Color.yellow);

	}

	public void ForceForward(Vector3 forward)
	{
		
	}
	
	private Vector3 CollisionForce(Vector3 prevPos, Vector3 pos)
	{
		if (potential == null)
		{
			return pos;
		}
		
		Vector3 diff = pos - prevPos;
		
		Vector3 sample = potential.BilinearSample(pos);
		
		// This block determines how to readjust the camera when the user moves near the camera area of influence
		Vector3 change = Math.FlattenY(sample);
		// Squares each component but keeps its sign, so weak samples count far less: 0.5 becomes
		// 0.25 and -0.5 becomes -0.25.
		change.x *= Mathf.Abs(change.x);
		change.z *= Mathf.Abs(change.z);
		
		bool reduced = false;
		// The step is shortened by |change| only when the field and the step point opposite ways;
		// Mathf.Sign(0) is 1, so zero counts as positive.
		if (Mathf.Sign(change.x) != Mathf.Sign(diff.x))
		{
			diff.x -= diff.x * (Mathf.Abs(change.x));
			// A negative change.x raises redux and a positive one lowers it, by strength times 15
			// per second; Clamp01 keeps redux between 0 and 1.
			redux = Mathf.Clamp01(redux - change.x * Time.deltaTime * 15f);
			reduced = true;
		}
		
		if (Mathf.Sign(change.z) != Mathf.Sign(diff.z))
		{
			diff.z -= diff.z * (Mathf.Abs(change.z));
			redux = Mathf.Clamp01(redux - change.z * Time.deltaTime * 15f);
			reduced = true;
		}
		
		if (!reduced)
		{
			redux = Mathf.Clamp01(redux + Time.deltaTime);
		}
		
		return prevPos + diff;
	}
	
	public override void GetFieldOfView (ref float fov)
	{
		fov = this.fov;
	}
	
	/// <summary>
	/// Comparison for sorting hits nearest first.
	/// </summary>
	private int SortHitsByDistance(RaycastHit a, RaycastHit b)
	{
		return a.distance.CompareTo(b.distance);
	}
	
	private Vector3 CalculateForward()
	{
		float mouseX = Screen.lockCursor ? Input.GetAxis(MOUSE_AXIS_X) : 0.0f;	
		Vector3 fwd = Quaternion.Euler(0.0f, mouseX * mouseSensitivityHorizontal * Time.deltaTime, 0.0f) * trans.forward;
       	// Copies the target's vertical component before measuring the angle, so the clamp compares
       	// directions with the same height.
       	fwd.y = target.forward.y;
		
		float angle = Vector3.Angle(fwd, target.forward);
		if (angle > maxAngleFromTarget)
		{
			if (hardReset)
			{
				fwd = Vector3.Slerp(target.forward, fwd, 0.0f);
				hardReset = false;
			}
			else
			{
				// A Slerp t of max/angle lands at about the limit: angle 90 and max 45 give t 0.5,
				// about 45 degrees from target.forward. hardReset instead uses t 0 once, snapping
				// to the target's facing.
				fwd = Vector3.Slerp(target.forward, fwd, maxAngleFromTarget / angle);
			}
		}
		
		fwd.y = 0.0f;
        fwd.Normalize();
		
		return fwd;
	}
	
	private Vector3 CalculatePositionOffset(Vector3 fwd, Vector3 range)
	{
		// For a flat fwd, Cross(up, fwd) points to the camera's right, so a positive range.x
		// shifts right.
		Vector3 rightVector = Vector3.Cross(Vector3.up, fwd);

        Vector3 x = rightVector * range.x;
        Vector3 y = Vector3.up * range.y;
        Vector3 z = fwd * range.z;
		
        return x + y + z;
	}
	
	private Vector3 CalculateLookDirection(Vector3 fwd, Vector3 range)
	{
		focusOffset = Mathf.Clamp(focusOffset + (Input.GetAxis(MOUSE_AXIS_Y) * mouseSensitivityVertical * Time.deltaTime), focusOffsetLow, focusOffsetHigh);
		// Zeroing x aims from the centred point, so a camera shifted sideways looks parallel to
		// the centre line instead of turning toward the target. The result is not normalized.
		range.x = 0.0f;
 
      Vector3 from = target.position + CalculatePositionOffset(fwd, range);
        Vector3 to = target.position + focusOffset * Vector3.up; 
		
		return to - from; 
	}
	
	/// <summary>
	/// Applies the same focus clamp as CalculateLookDirection and returns a world point shifted
	/// sideways by range.x.
	/// </summary>
	private Vector3 CalculateLookPosition(Vector3 fwd, Vector3 range)
	{
		focusOffset = Mathf.Clamp(focusOffset + (Input.GetAxis(MOUSE_AXIS_Y) * mouseSensitivityVertical * Time.deltaTime), focusOffsetLow, focusOffsetHigh);
		Vector3 rightVector = Vector3.Cross(Vector3.up, fwd);

        return target.position + focusOffset * Vector3.up + range.x * rightVector;
	}
}
