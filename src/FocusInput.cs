/*
 * Stores a look direction given to SetLookDirection until it is set again.
 */
using UnityEngine;

public class FocusInput : BaseInput {
	public Vector3 lookDirection { get; protected set; }
	
	public void SetLookDirection(Vector3 dir) {
		lookDirection = dir;
	}
}
