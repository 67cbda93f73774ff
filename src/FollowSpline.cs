/*
 * Moves the object along a curve at a steady world speed, either looping or stopping at the end.
 * Start uses the inspector curve if set, otherwise one assigned earlier through the curve
 * property, and places the object. Update advances progress from 0 to 1 and turns it into a
 * position and heading.
 */
using UnityEngine;

public class FollowSpline : MonoBehaviour {

	public bool circle = true;

	public float speed = 30;
	float _speedFraction = 1;
	public float speedFraction
	{
		get
		{
			return _speedFraction;
		}
		set
		{
			_speedFraction = value;
		}
	}

	public CurveObject _curve;
	CurveObject usedCurve;
	public float start_t = 0;
	
	float curveLength;

	public CurveObject curve
	{
		get
		{
			return usedCurve;
		}
		set
		{
			usedCurve = value;
			// Caches the curve length; the value assigned must not be null.
			curveLength = usedCurve.curve.length;
		}
	}

	Transform _trans;
	Transform trans
	{
		get
		{
			if (_trans == null)
			{
				_trans = transform;
			}
			return _trans;
		}
	}

	float progress = 0;
	float tSpeed;

	public float yOffset;

	public bool arrived
	{
		get
		{
			return progress >= 1;
		}
	}

	void Start()
	{
		progress = start_t;
		if (_curve != null)
		{
			curve = _curve;
		}
		
		// init position
		trans.position = curve.curve.Evaluate(progress);
		trans.forward = curve.curve.Derivative(progress);
	}

	void RemoveMarkers()
	{
		foreach (var script in GetComponents<MonoBehaviour>())
		{
			if (script is MiniMapMarker)
			{
				Destroy(script);
			}
		}
	}

	void Update () {
		// Turns world speed into progress per second. Speed 30 on a curve 300 long gives 0.1 per
		// second, so a lap takes 10 seconds at full fraction.
		tSpeed = speedFraction * speed / curveLength;
		progress += tSpeed * Time.deltaTime;

		if (circle)
		{
			progress %= 1;
		}
		else
		{
			progress = Mathf.Clamp01(progress);
			if (arrived)
			{
				// Once arrived, any minimap marker components on this object are destroyed, and
				// this repeats every later frame.
				RemoveMarkers();
			}
		}

		// Progress is first mapped through Reparameterize, and the mapped value, not raw progress,
		// is what the curve is evaluated at.
		float rep = curve.curve.Reparameterize(progress, 16);
		Vector3 position = curve.curve.Evaluate(rep);
		Vector3 forward = curve.curve.Derivative(rep);

		trans.position = position + Vector3.up * yOffset;
		trans.forward = forward;
	}
}
