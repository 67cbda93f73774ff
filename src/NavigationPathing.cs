/*
 * Answers reachability, travel direction and nearest reachable point for one NavigationEntity.
 * Each query first relocates the entity, and the target when there is one, with
 * NavigationMesh.Locate, then searches the linked polygons again; nothing is cached between calls.
 * PathTo(IAStarNode) runs A* with g-costs in cost, back-links in from and an open list scanned
 * linearly. Polygons closed to the entity's travel layers are never entered.
 */
using System.Collections.Generic;
using UnityEngine;

// Paths for entity over the navigation polygons open to its travel layers (A* over polygon centres).
[System.Serializable]
public class NavigationPathing
{
	public NavigationEntity entity;

	public bool CanReach(INavigationEntity target)
	{
		return PathTo(target) != null;
	}

	public bool CanReach(Vector3 point)
	{
		// The point is looked up only among polygons open to the entity's layers, so a point off
		// those polygons gives null and then false.
		return PathTo(NavigationMesh.FindPolygonForPoint(point, entity.travelLayers)) != null;
	}

	// Toward the target on its polygon, else toward the next polygon of the path; null when unreachable.
	public Vector3? GetTravelDirection(INavigationEntity target)
	{
		List<IAStarNode> path = PathTo(target);
		if (path == null)
			return null;
		// path[0] is the entity's own polygon. With a second node it heads for a point just inside
		// that polygon; otherwise it heads for the target itself. The direction is flattened to
		// XZ, so a target straight above gives zero.
		Vector3 to = path.Count > 1 ? ((NavigationPolygon)path[1]).ClosestPoint(entity.position) : target.position;
		return Math.FlattenY(to - entity.position).normalized;
	}

	// The reachable point nearest (in XZ) to the target.
	public Vector3? GetSecondBest(INavigationEntity target)
	{
		NavigationPolygon start = NavigationMesh.Locate(entity, entity.travelLayers);
		if (start == null)
			return null;
		// Breadth-first flood fill. reached serves as both the queue and the visited set: i walks
		// it while new neighbours are appended.
		List<IAStarNode> reached = new List<IAStarNode> { start };
		Vector3? best = null;
		for (int i = 0; i < reached.Count; i++)
		{
			Vector3 p = ((NavigationPolygon)reached[i]).ClosestPoint(target.position);
			// Only XZ distance is compared; height is ignored.
			if (best == null || Math.FlattenY(p - target.position).sqrMagnitude < Math.FlattenY(best.Value - target.position).sqrMagnitude)
				best = p;
			foreach (IAStarNode n in reached[i].neighbours)
				if (!reached.Contains(n) && n.IsAccessibleFor(entity))
					reached.Add(n);
		}
		return best;
	}

	// Inactive targets are not reachable.
	List<IAStarNode> PathTo(INavigationEntity target)
	{
		// The target is located using the entity's travel layers, not its own.
		return target.isActive ? PathTo(NavigationMesh.Locate(target, entity.travelLayers)) : null;
	}

	List<IAStarNode> PathTo(IAStarNode goal)
	{
		IAStarNode start = NavigationMesh.Locate(entity, entity.travelLayers);
		if (start == null || goal == null)
			return null;
		Dictionary<IAStarNode, float> cost = new Dictionary<IAStarNode, float> { { start, 0f } };
		Dictionary<IAStarNode, IAStarNode> from = new Dictionary<IAStarNode, IAStarNode> { { start, null } };
		List<IAStarNode> open = new List<IAStarNode> { start };
		while (open.Count > 0)
		{
			IAStarNode node = open[0];
			// Picks the open node with the lowest cost plus straight-line distance between
			// centres; on a tie the earlier node stays.
			foreach (IAStarNode n in open)
				if (cost[n] + n.EstimatedDistanceTo(goal) < cost[node] + node.EstimatedDistanceTo(goal))
					node = n;
			if (node == goal)
			{
				List<IAStarNode> path = new List<IAStarNode>();
				// from[start] is null, which ends the walk. Inserting at 0 puts start first and
				// goal last.
				for (; node != null; node = from[node])
					path.Insert(0, node);
				return path;
			}
			open.Remove(node);
			foreach (IAStarNode next in node.neighbours)
			{
				// The step cost is the distance between the two polygons' centres.
				float c = cost[node] + node.DistanceTo(next, from[node], entity), old;
				// Skips neighbours closed to the entity and neighbours already reached at no
				// greater cost.
				if (!next.IsAccessibleFor(entity) || (cost.TryGetValue(next, out old) && old <= c))
					continue;
				cost[next] = c;
				from[next] = node;
				// A node already taken out of open is added back if a cheaper route to it turns
				// up.
				if (!open.Contains(next))
					open.Add(next);
			}
		}
		return null;
	}
}
