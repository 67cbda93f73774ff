using UnityEngine;
using System.Collections;

/// <summary>
/// Movement input.
/// </summary>
public class MovementInput : BaseInput {
	/// <summary>
	/// Gets the movement vector.
	/// </summary>
	/// <value>The movement vector.</value>
	public Vector3 movementVector {
		get; protected set;
	}
	
	/// <summary>
	/// Gets a value indicating whether this object has movement input.
	/// </summary>
	/// <value><c>true</c> if has movement input; otherwise, <c>false</c>.</value>
	public bool hasInput {
		get {
			return movementVector.sqrMagnitude > 0.0001f;
		}
	}
	
	/// <summary>
	/// Gets a value indicating whether this object is trying to sprint.
	/// </summary>
	/// <value><c>true</c> if sprint; otherwise, <c>false</c>.</value>
	public bool sprint {
		get; protected set;
	}
	
	/// <summary>
	/// Sets the movement vector.
	/// </summary>
	/// <param name="v">The movement vector.</param>
	public void SetMovementVector(Vector3 v) {
		// Clamped to length 1 so stick or AI input never goes past full speed.
		movementVector = Vector3.ClampMagnitude(v, 1f);
		StopCoroutine("ResetMove");
		// A new value must be set every frame; without it the vector drops back to zero on the
		// next frame.
		StartCoroutine("ResetMove");
	}
	
	private IEnumerator ResetMove() {
		yield return null;
		movementVector = Vector3.zero;
	}
	
	/// <summary>
	/// Sets the sprinting bool.
	/// </summary>
	/// <param name="value">Bool.</param>
	public void SetSprinting(bool value) {
		sprint = value;
		StopCoroutine("ResetSprint");
		// StartCoroutine fails on an inactive object, so the reset is skipped; the sprint flag
		// then stays set until the next call.
		if(gameObject.activeInHierarchy)
			StartCoroutine("ResetSprint");
	}
	
	private IEnumerator ResetSprint() {
		yield return null;
		sprint = false;
	}
}
