/*
 * Evaluates a cubic curve and measures arc length by summing chords. It maps distances back to
 * parameters by bisection, so movers can go at steady speed; closest-point and bounds are sampled
 * approximations.
 */
using UnityEngine;

// Cubic Bezier from p0 to p3 with control points p1 and p2; lengths are measured over 32 chords.
public class Bezier : Curve
{
	const int SEGMENTS = 32;
	Vector3 p0, p1, p2, p3;

	public Bezier(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		this.p0 = p0;
		this.p1 = p1;
		this.p2 = p2;
		this.p3 = p3;
	}

	public Vector3 Evaluate(float t)
	{
		float u = 1f - t;
		// Bernstein form: t=0 gives p0, t=1 gives p3, and t=0.5 gives (p0+3p1+3p2+p3)/8.
		return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
	}

	public Vector3 Derivative(float t)
	{
		float u = 1f - t;
		// Tangent vector; its length is speed per unit of t, not per unit of distance.
		return 3f * u * u * (p1 - p0) + 6f * u * t * (p2 - p1) + 3f * t * t * (p3 - p2);
	}

	float LengthTo(float t)
	{
		float l = 0f;
		for (int i = 0; i < SEGMENTS; i++)
			l += (Evaluate(t * (i + 1) / SEGMENTS) - Evaluate(t * i / SEGMENTS)).magnitude;
		return l;
	}

	public float length { get { return LengthTo(1f); } }

	// The parameter at the given fraction of the length, found by halving.
	public float Reparameterize(float time, int iterations)
	{
		// Bisection relies on LengthTo growing with t; e.g. time 0.5 on a curve of length 10 looks
		// for the t where LengthTo is 5.
		float target = time * length, lo = 0f, hi = 1f;
		for (int i = 0; i < iterations; i++)
		{
			float mid = (lo + hi) * 0.5f;
			if (LengthTo(mid) < target)
				lo = mid;
			else
				hi = mid;
		}
		return (lo + hi) * 0.5f;
	}

	// Leaves in distance what is left over past the end.
	public Vector3 MoveOverCurve(float currentTime, ref float distance, int iterations, out float time)
	{
		// The step stops at the curve's end: from 8 on a curve of length 10 with distance 5 it
		// goes to 10 and leaves 3.
		float from = LengthTo(currentTime), total = length, to = Mathf.Min(from + distance, total);
		distance -= to - from;
		// Each iteration measures the length again, so the cost grows as iterations times
		// SEGMENTS.
		time = Reparameterize(to / total, iterations);
		return Evaluate(time);
	}

	public Vector3 ClosestPointOnCurve(Vector3 v, int iterations, out float time)
	{
		time = 0f;
		// Samples iterations+1 evenly spaced points and keeps the nearest; on a tie the earlier
		// point wins.
		for (int i = 1; i <= iterations; i++)
			if ((Evaluate((float)i / iterations) - v).sqrMagnitude < (Evaluate(time) - v).sqrMagnitude)
				time = (float)i / iterations;
		return Evaluate(time);
	}

	public Vector3 ClosestPointOnCurveBinary(Vector3 v, int iterations, out float time)
	{
		float lo = 0f, hi = 1f;
		for (int i = 0; i < iterations; i++)
		{
			float mid = (lo + hi) * 0.5f;
			// Compares the two quarter points and keeps the half with the nearer one, halving the
			// interval each step.
			if ((Evaluate((lo + mid) * 0.5f) - v).sqrMagnitude < (Evaluate((mid + hi) * 0.5f) - v).sqrMagnitude)
				hi = mid;
			else
				lo = mid;
		}
		time = (lo + hi) * 0.5f;
		return Evaluate(time);
	}

	public Bounds Boundingbox(int iterations)
	{
		// Starts at p0 and grows over the sampled points only, not over the control points.
		Bounds b = new Bounds(p0, Vector3.zero);
		for (int i = 1; i <= iterations; i++)
			b.Encapsulate(Evaluate((float)i / iterations));
		return b;
	}

	public Curve Flipped()
	{
		// Reversed control points trace the same path from p3 to p0.
		return new Bezier(p3, p2, p1, p0);
	}

	public Vector3 curveOrigin { get { return p0; } }
	public Vector3 curveDestination { get { return p3; } }

	public void DrawGizmos(Vector3 position, int density)
	{
		// Draws density straight segments from t=0 to t=1.
		for (int i = 0; i < density; i++)
			Gizmos.DrawLine(Evaluate((float)i / density), Evaluate((float)(i + 1) / density));
	}
}
