/*
 * Turns the object's forward axis opposite the main camera's forward, passed through
 * Math.FlattenY, so it faces the camera. Start first reparents it to its grandparent.
 */
using UnityEngine;
using System;

public class PointTowardsCamera : MonoBehaviour {
	Transform _cam;
	Transform cam {
		get {
			if(_cam == null && Camera.main != null) _cam = Camera.main.transform;
			return _cam;
		}
	}
	
	Transform _trans;
	Transform trans {
		get {
			if(_trans == null) _trans = transform;
			return _trans;
		}
	}
	
	void Start () {
		trans.parent = trans.parent.parent;
	}
	
	void Rotate () {
		if(cam != null) {
			trans.forward = -Math.FlattenY(cam.forward);
		}
	}
}
