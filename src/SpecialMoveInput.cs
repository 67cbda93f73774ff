using UnityEngine;
using System.Collections;

public class SpecialMoveInput : BaseInput {
	/// <summary>
	/// -1 means no special move was given this frame.
	/// </summary>
	private int _specialMoveInput = -1;
	public int specialMoveInput {
		get {
			return _specialMoveInput;
		}
		private set {
			_specialMoveInput = value;
		}
	}
	
	/// <summary>
	/// Gets a value indicating whether this object has attack input.
	/// </summary>
	/// <value><c>true</c> if has attack input; otherwise, <c>false</c>.</value>
	public bool hasAttackInput {
		get {
			return specialMoveInput != -1;
		}
	}
	
	public void SetSpecialMoveInput(int index) {
		specialMoveInput = index;
		StopCoroutine("ResetInput");
		// The index lasts one frame and then goes back to -1.
		StartCoroutine("ResetInput");
	}
	
	private IEnumerator ResetInput() {
		yield return null;
		specialMoveInput = -1;
	}
}
