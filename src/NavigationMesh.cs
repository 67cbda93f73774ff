using System.Collections.Generic;
using UnityEngine;

// Holds the NavigationPolygon components on this object and its children, linked where they touch.
public class NavigationMesh : MonoBehaviour
{
	static readonly List<NavigationMesh> meshes = new List<NavigationMesh>();

	NavigationPolygon[] polygons;

	void OnEnable()
	{
		meshes.Add(this);
	}

	void OnDisable()
	{
		meshes.Remove(this);
	}

	public static NavigationPolygon FindPolygonForPoint(Vector3 point, int travelLayers = -1)
	{
		foreach (NavigationMesh m in meshes)
			foreach (NavigationPolygon p in m.polygons ?? (m.polygons = m.Link()))
				if (p.IsAccessibleFor(travelLayers) && p.Contains(point))
					return p;
		return null;
	}

	// Puts the entity on the polygon under it open to travelLayers; off the mesh it keeps its last polygon.
	internal static NavigationPolygon Locate(INavigationEntity entity, int travelLayers)
	{
		NavigationPolygon p = FindPolygonForPoint(entity.position, travelLayers);
		if (p != null)
			entity.OnNavMeshUpdated(p);
		return entity.currentPolygon;
	}

	NavigationPolygon[] Link()
	{
		NavigationPolygon[] all = GetComponentsInChildren<NavigationPolygon>();
		foreach (NavigationPolygon a in all)
		{
			a.mesh = this;
			foreach (NavigationPolygon b in all)
				if (a != b && a.Touches(b))
					a.neighbours.Add(b);
		}
		return all;
	}
}
