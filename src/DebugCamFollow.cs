/*
 * Each LateUpdate resets this object's up to world up, then aligns its forward with the target's.
 */
using UnityEngine;

public class DebugCamFollow : MonoBehaviour {
	public Transform target;

	Transform _trans;
	Transform trans {
		get {
			if(_trans == null) {
				_trans = transform;
			}
			return _trans;
		}
	}

	void Start () {
	
	}
	
	void LateUpdate () {
		trans.up = Vector3.up;
		trans.forward = target.forward;
	}
}
