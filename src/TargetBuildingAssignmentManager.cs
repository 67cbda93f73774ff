/*
 * Keeps the level's target buildings. It hands their navigation points to kaiju as ultimate
 * targets and tells whether an entity sits inside one of these buildings.
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetBuildingAssignmentManager : MonoBehaviour
{
	public List<GameObject> levelTargetBuildings = new List<GameObject>();

	// Deals the standing target buildings' navigation points out in turn as the ultimate targets of the registered kaiju.
	public void AssignTargets()
	{
		List<NavigationPoint> points = new List<NavigationPoint>();
		foreach (GameObject building in levelTargetBuildings)
		{
			// A building without a HealthStatus counts as standing.
			HealthStatus health = building.GetComponentInChildren<HealthStatus>();
			if (health == null || !health.dead)
				points.Add(building.GetComponentInChildren<NavigationPoint>());
		}
		// With no standing buildings, the kaiju keep whatever targets they had.
		if (points.Count == 0)
			return;
		int i = 0;
		foreach (Entity kaiju in Hierarchy.GetComponentWithTag<EntityManager>("EntityManager").GetEntitiesByType(EntityType.Kaiju))
		{
			TSM_UltimateTarget scoring = kaiju.GetComponentInChildren<TSM_UltimateTarget>();
			// Points are dealt round robin: with 2 points and 3 kaiju, the kaiju get points 0, 1,
			// 0. Kaiju lacking the component don't advance i.
			if (scoring != null)
				scoring.ultimateTarget = points[i++ % points.Count];
		}
	}

	/// <summary>
	/// Walks from the entity up through its parents, so a part nested under a target building
	/// counts; a null entity gives false.
	/// </summary>
	public bool IsCriticalBuilding(Entity entity)
	{
		for (Transform t = entity != null ? entity.transform : null; t != null; t = t.parent)
			if (levelTargetBuildings.Contains(t.gameObject))
				return true;
		return false;
	}
}
