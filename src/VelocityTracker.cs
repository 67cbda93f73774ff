using UnityEngine;
using System.Collections;

public class VelocityTracker {

	public readonly Transform target;
	
	private Vector3 _prevPos;
	private Vector3 _velo = Vector3.zero;
	private int _prevFrame;
	private Timer _time;

	// Auto-updates by default
	public VelocityTracker(Transform tgt) : this(tgt, true) {
	}
	
	public VelocityTracker(Transform tgt, bool autoUpdate) {
		// Starting one frame back lets the first Calculate in the constructing frame pass the
		// frame check.
		_prevFrame = Time.frameCount - 1;
		_prevPos = tgt.position;
		_time = new Timer(0);
		target = tgt;
		if (autoUpdate) {
			Coroutines.Run(DoUpdate());
		}
	}

	public Vector3 velocity {
		get {
			Calculate();
			return _velo;
		}
	}

	private void Calculate () {
		if (!target) {
			_velo = Vector3.zero;
		} else if (Time.frameCount != _prevFrame && _time.time > 0) {
			// Displacement over _time.time, e.g. a move of (0.5,0,0) with _time.time at 0.02 gives
			// (25,0,0).
			_velo = (target.position - _prevPos) / _time.time;
			_prevPos = target.position;
			
			_prevFrame = Time.frameCount;
			_time = new Timer(0);
		}
	}
	
	private IEnumerator DoUpdate () {
		while (target) {
			Calculate();
			yield return null;
		}
	}
}
