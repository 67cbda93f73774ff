using System.Collections.Generic;
using UnityEngine;

// The XZ square from -0.5 to 0.5 of its transform (scale and turn it to fit); open to the travel layers in layers.
public class NavigationPolygon : MonoBehaviour, IAStarNode
{
	public int layers = 1;

	internal NavigationMesh mesh;

	public List<IAStarNode> neighbours { get; } = new List<IAStarNode>();

	public bool IsAccessibleFor(int travelLayers)
	{
		return (layers & travelLayers) != 0;
	}

	public bool IsAccessibleFor(IAStarTraveller traveller)
	{
		return IsAccessibleFor(traveller.travelLayers);
	}

	public float DistanceTo(IAStarNode neighbour, IAStarNode comingFrom, IAStarTraveller traveller)
	{
		return EstimatedDistanceTo(neighbour);
	}

	public float EstimatedDistanceTo(IAStarNode goal)
	{
		return Vector3.Distance(transform.position, ((NavigationPolygon)goal).transform.position);
	}

	internal bool Contains(Vector3 point)
	{
		Vector3 p = transform.InverseTransformPoint(point);
		return Mathf.Abs(p.x) <= 0.5f && Mathf.Abs(p.z) <= 0.5f;
	}

	// The point of this polygon nearest to point, pulled one unit in toward the centre.
	internal Vector3 ClosestPoint(Vector3 point)
	{
		Vector3 p = transform.InverseTransformPoint(point);
		p = transform.TransformPoint(new Vector3(Mathf.Clamp(p.x, -0.5f, 0.5f), 0f, Mathf.Clamp(p.z, -0.5f, 0.5f)));
		return p + Vector3.ClampMagnitude(transform.position - p, 1f);
	}

	// Overlapping or edge-sharing: no separating axis among the edge directions of both.
	internal bool Touches(NavigationPolygon other)
	{
		Vector3[] a = Corners(), b = other.Corners();
		foreach (Vector3 edge in new[] { a[1] - a[0], a[3] - a[0], b[1] - b[0], b[3] - b[0] })
		{
			Vector3 axis = Math.FlattenY(edge).normalized;
			Vector2 sa = Span(a, axis), sb = Span(b, axis);
			if (sa.y < sb.x - 0.01f || sb.y < sa.x - 0.01f)
				return false;
		}
		return true;
	}

	Vector3[] Corners()
	{
		Transform t = transform;
		return new[] { t.TransformPoint(new Vector3(-0.5f, 0f, -0.5f)), t.TransformPoint(new Vector3(0.5f, 0f, -0.5f)), t.TransformPoint(new Vector3(0.5f, 0f, 0.5f)), t.TransformPoint(new Vector3(-0.5f, 0f, 0.5f)) };
	}

	static Vector2 Span(Vector3[] corners, Vector3 axis)
	{
		Vector2 s = new Vector2(float.MaxValue, float.MinValue);
		foreach (Vector3 c in corners)
		{
			float d = Vector3.Dot(c, axis);
			s = new Vector2(Mathf.Min(s.x, d), Mathf.Max(s.y, d));
		}
		return s;
	}
}
