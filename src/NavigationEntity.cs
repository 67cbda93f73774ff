/*
 * A navigation and flock member whose position is its transform's position. It records the polygon
 * and mesh it was last located on, and it moves under applied forces only while canBePushed is
 * set.
 */
using UnityEngine;

// Put it on the object that moves (and holds the Entity): position is that object's position.
public class NavigationEntity : MonoBehaviour, INavigationEntity, IFlockMember
{
	GameObject _owner;

	[field: SerializeField]
	public int travelLayers { get; set; } = 1;
	public bool isActive { get; set; } = true;
	public bool forceOnMesh { get; set; }
	public NavigationPolygon currentPolygon { get; set; }
	public NavigationMesh currentMesh { get; set; }
	public NavigationMesh ownerMesh { get; set; }
	public float influenceRange { get; set; }
	public bool removeFromFlock { get; set; }
	public bool canBePushed { get; set; }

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

	public void UpdateNavigationMesh()
	{
		// Locate calls OnNavMeshUpdated only when a polygon open to travelLayers lies under the
		// entity; otherwise the current values stay.
		NavigationMesh.Locate(this, travelLayers);
	}

	public void ApplyQueueForce(Vector3 force)
	{
		// A queue force is handled exactly like a repulse force.
		ApplyRepulseForce(force);
	}

	public void ApplyRepulseForce(Vector3 force)
	{
		// The force is added straight to the transform's position, with no time scaling.
		if (canBePushed)
			position += force;
	}
}
