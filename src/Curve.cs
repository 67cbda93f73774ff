using UnityEngine;

// A curve with an origin and a destination.
// All methods are in worldspace.
public interface Curve {

	float length { get; }

	// Parametric methods. 
	// time should be in the range [0, 1]; results outside it are undefined
	// Evaluate
	Vector3 Evaluate(float time);
	// Local derivative
	Vector3 Derivative(float time);
	
	// Reparametrization method. More iterations equals greater accuracy, possibly.
	float Reparameterize(float time, int iterations);
	
	// Move over the curve by the difference, then return result and new time.
	Vector3 MoveOverCurve(float currentTime, ref float distance, int iterations, out float time);
	
	// Find the time of a point on the curve.
	Vector3 ClosestPointOnCurve(Vector3 v, int iterations, out float time);
	
	/// <summary>
	/// Returns the point and writes its time to time, like ClosestPointOnCurve.
	/// </summary>
	Vector3 ClosestPointOnCurveBinary(Vector3 v, int iterations, out float time);

	// Return bounding box.
	Bounds Boundingbox(int iterations);
	
	// Invert origin and destination.
	// Origin is destination, and vice versa.
	Curve Flipped();
	
	// In worldspace coordinates
	Vector3 curveOrigin { get; }
	Vector3 curveDestination { get; }
	
	void DrawGizmos(Vector3 position, int density);
}
