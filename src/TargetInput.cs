using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TargetInput : MonoBehaviour
{

	public EntityType enemyType = EntityType.Kaiju;

	private Transform _trans;
	private EntityManager _entityManager;


	private EntityManager entityManager
	{
		// Looked up once by tag and cached.
		get { return _entityManager ?? (_entityManager = Hierarchy.GetComponentWithTag<EntityManager>("EntityManager")); }
	}

	private Transform trans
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

	/// <summary>
	/// Returns enemies of enemyType that are in range and ahead, most directly ahead first. The
	/// query is lazy, so entity positions are read when the caller enumerates it.
	/// </summary>
	public IEnumerable<Entity> GetEntities(Range range, float maxDotAngle)
	{
		IEnumerable<Entity> entities = entityManager.GetEntitiesByType(enemyType);
		IEnumerable<Entity> filtered = entities.Where(k => IsInRangeAndInFront(k, range, maxDotAngle));

		if (filtered.Any())
		{
			return filtered.OrderByDescending(entity => {

				Vector3 toEnemy = Math.FlattenY(entity.transform.position - trans.position).normalized;
				return Vector3.Dot(trans.forward, toEnemy);
			});
		}

		return new List<Entity>();
	}

	private bool IsInRangeAndInFront(Entity k, Range range, float maxDotAngle)
	{
		Vector3 targetPos = k.transform.position;

		if (!range.InRange(trans.position, targetPos))
		{
			return false;
		}

		Vector3 dirToTarget = Math.FlattenY(targetPos - trans.position).normalized;

		// The threshold is 1 minus maxDotAngle: 0.2 requires a dot above 0.8, about 37 degrees
		// either side of forward. Only the target direction is flattened onto the ground plane.
		if (Vector3.Dot(dirToTarget, trans.forward) <= 1 - maxDotAngle)
		{
			return false;
		}

		return true;
	}
}
