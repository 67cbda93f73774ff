/*
 * Draws editor outlines in the XZ plane: circles, arcs, ring sectors, stars, arrows and collider
 * shapes. Most shapes are built from PointXZ, which turns a radius and an angle in degrees into an
 * offset, and from ArcXZ, which chains Gizmos.DrawLine segments between lerped angles.
 * DrawGradientArrow and DrawCollider save Gizmos.color or Gizmos.matrix before changing it and
 * restore it afterwards. The other methods draw in whatever color and matrix are already set. The
 * nested DebugUtils uses Debug.DrawLine instead, so its lines can stay for a duration.
 */
using UnityEngine;

public static class GizmosUtils
{
	public static class DebugUtils
	{
		// Scene-view lines in Gizmos.color, kept for duration seconds (0 is one frame).
		public static void DrawCircleXZ(Vector3 center, float radius, int segments = 16, float duration = 0f)
		{
			for (int i = 0; i < segments; i++)
			{
				// Segment i joins the angles 360*i/segments and 360*(i+1)/segments. With 16
				// segments each spans 22.5°, and the last one ends at 360°, closing the circle on
				// its starting point.
				Debug.DrawLine(center + PointXZ(radius, 360f * i / segments), center + PointXZ(radius, 360f * (i + 1) / segments), Gizmos.color, duration);
			}
		}
	}

	// Angles are degrees around Y from +Z, as Quaternion.Euler(0, angle, 0) turns Vector3.forward.
	static Vector3 PointXZ(float radius, float angle)
	{
		angle *= Mathf.Deg2Rad;
		// Sine goes to x and cosine to z: an angle of 0 gives (0, 0, radius) and 90 gives (radius,
		// 0, 0).
		return new Vector3(Mathf.Sin(angle), 0f, Mathf.Cos(angle)) * radius;
	}

	/// <summary>
	/// The lerp parameter runs from 0 to 1, so the last segment ends exactly on toAngle. A toAngle
	/// below fromAngle sweeps the other way, and zero segments draws nothing.
	/// </summary>
	static void ArcXZ(Vector3 center, float radius, float fromAngle, float toAngle, int segments)
	{
		for (int i = 0; i < segments; i++)
		{
			Gizmos.DrawLine(center + PointXZ(radius, Mathf.Lerp(fromAngle, toAngle, (float)i / segments)), center + PointXZ(radius, Mathf.Lerp(fromAngle, toAngle, (float)(i + 1) / segments)));
		}
	}

	/// <summary>
	/// Draws a closed triangle from the tip and two base corners. The corners sit headLength back
	/// along direction and headWidth/2 to either side along side. Only the direction of side
	/// matters, since its length is normalized away.
	/// </summary>
	static void ArrowHead(Vector3 tip, Vector3 direction, float headWidth, float headLength, Vector3 side)
	{
		Vector3 back = tip - direction.normalized * headLength;
		Vector3 s = side.normalized * headWidth * 0.5f;
		Gizmos.DrawLine(tip, back + s);
		Gizmos.DrawLine(tip, back - s);
		Gizmos.DrawLine(back + s, back - s);
	}

	public static void DrawCircleXZ(Vector3 center, float radius)
	{
		// 32 segments of 11.25° each.
		ArcXZ(center, radius, 0f, 360f, 32);
	}

	public static void DrawRangeAreaXZ(Vector3 center, float minRadius, float maxRadius, float fromAngle, float toAngle)
	{
		// One segment per 10° of sweep, rounded up, with at least one. For example, 0 to 95 gives
		// ceil(9.5) = 10, and equal angles still give 1. Both arcs use the same count.
		int segments = Mathf.Max(1, (int)Mathf.Ceil(Mathf.Abs(toAngle - fromAngle) / 10f));
		ArcXZ(center, minRadius, fromAngle, toAngle, segments);
		ArcXZ(center, maxRadius, fromAngle, toAngle, segments);
		// The two radial lines join the inner and outer arcs at each end, closing the ring sector.
		Gizmos.DrawLine(center + PointXZ(minRadius, fromAngle), center + PointXZ(maxRadius, fromAngle));
		Gizmos.DrawLine(center + PointXZ(minRadius, toAngle), center + PointXZ(maxRadius, toAngle));
	}

	// A star of the given number of points, its first point toward forward, inner corners at 0.4 of radius.
	public static void DrawPolyStarXZ(Vector3 center, float radius, int points, Vector3 forward)
	{
		// Flattening keeps the star level. A straight-up forward flattens to zero, which puts
		// every corner at the centre.
		forward = new Vector3(forward.x, 0f, forward.z).normalized;
		// There are 2*points edges, each turning 180/points degrees: 5 points gives 10 edges of
		// 36°. Even edges run from an outer corner to an inner one, and odd edges run back out.
		for (int i = 0; i < points * 2; i++)
		{
			Vector3 a = Quaternion.Euler(0f, 180f * i / points, 0f) * forward;
			Vector3 b = Quaternion.Euler(0f, 180f * (i + 1) / points, 0f) * forward;
			Gizmos.DrawLine(center + a * (i % 2 == 0 ? radius : radius * 0.4f), center + b * (i % 2 == 0 ? radius * 0.4f : radius));
		}
	}

	public static void DrawArrowXZ(Vector3 from, Vector3 direction, float headWidth, float headLength)
	{
		Gizmos.DrawLine(from, from + direction);
		// Cross(up, direction) is horizontal and perpendicular to the shaft. For direction +Z it
		// is +X, so the head lies flat in XZ.
		ArrowHead(from + direction, direction, headWidth, headLength, Vector3.Cross(Vector3.up, direction));
	}

	// The shaft fades from startColor to endColor; the head is drawn in endColor, spread along side.
	public static void DrawGradientArrow(Vector3 from, Vector3 direction, float headWidth, float headLength, Vector3 side, Color startColor, Color endColor)
	{
		Color color = Gizmos.color;
		for (int i = 0; i < 8; i++)
		{
			// The color uses i/7 so that piece 7 is exactly endColor, while the positions use i/8
			// so that the eight pieces tile the whole shaft.
			Gizmos.color = Color.Lerp(startColor, endColor, i / 7f);
			Gizmos.DrawLine(from + direction * (i / 8f), from + direction * ((i + 1) / 8f));
		}
		// Gizmos.color still holds endColor from the last piece, so the head is drawn in it.
		ArrowHead(from + direction, direction, headWidth, headLength, side);
		Gizmos.color = color;
	}

	public static void DrawCollider(Collider collider)
	{
		Matrix4x4 matrix = Gizmos.matrix;
		BoxCollider box = collider as BoxCollider;
		SphereCollider sphere = collider as SphereCollider;
		if (box != null)
		{
			// Box and sphere are drawn in the collider's local space, so its center, size,
			// rotation and scale all apply.
			Gizmos.matrix = collider.transform.localToWorldMatrix;
			Gizmos.DrawCube(box.center, box.size);
		}
		else if (sphere != null)
		{
			Gizmos.matrix = collider.transform.localToWorldMatrix;
			Gizmos.DrawSphere(sphere.center, sphere.radius);
		}
		else
		{
			// Any other collider falls back to its world-space axis-aligned bounds, so the matrix
			// is reset to identity.
			Gizmos.matrix = Matrix4x4.identity;
			Gizmos.DrawCube(collider.bounds.center, collider.bounds.size);
		}
		Gizmos.matrix = matrix;
	}
}
