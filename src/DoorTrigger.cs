/*
 * Slides this object by moveOffset, taken in its own axes, when something enters its trigger, and
 * slides it back on exit, easing over half a second.
 */
using UnityEngine;
using System.Collections;

public class DoorTrigger : MonoBehaviour {
	public Vector3 moveOffset = Vector3.up * -10f;

	Vector3 src;
	Vector3 dst;

	Transform _trans;
	Transform trans {
		get {
			if(_trans == null) {
				_trans = transform;
			}
			return _trans;
		}
	}

	void Awake() {
		src = trans.position;
		dst = src + trans.TransformDirection(moveOffset);
	}

	void OnTriggerEnter() {
		// Stopping the running move lets a reversal start from the current position instead of two
		// moves fighting.
		StopAllCoroutines();
		StartCoroutine("Move", dst);
	}

	void OnTriggerExit() {
		StopAllCoroutines();
		StartCoroutine("Move", src);
	}

	IEnumerator Move(Vector3 to) {
		Vector3 from = trans.position;
		var t = new Timer(0.5f);
		while(t) {
			trans.position = Vector3.Lerp(from, to, Mathf.SmoothStep(0,1,t.progress));
			yield return null;
		}
		// Snaps to the exact target once the timer ends.
		trans.position = to;
	}
}
