/*
 * A navigation entity that only tracks its position and the polygon and mesh it was located on.
 * Unlike NavigationEntity it takes no forces, and its travelLayers starts at 0, so it is not
 * accessible for any polygon until it is set.
 */
using UnityEngine;

public class NavigationPoint : MonoBehaviour, INavigationEntity
{
	GameObject _owner;

	public int travelLayers { get; set; }
	public bool isActive { get; set; } = true;
	public bool forceOnMesh { get; set; }
	public NavigationPolygon currentPolygon { get; set; }
	public NavigationMesh currentMesh { get; set; }
	public NavigationMesh ownerMesh { get; set; }

	public GameObject owner
	{
		// Falls back to this GameObject while no owner has been assigned.
		get { return _owner != null ? _owner : gameObject; }
		set { _owner = value; }
	}

	public Vector3 position
	{
		get { return transform.position; }
		set { transform.position = value; }
	}

	public void OnNavMeshUpdated(NavigationPolygon polygon)
	{
		currentPolygon = polygon;
		currentMesh = polygon.mesh;
	}
}
