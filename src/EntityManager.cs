/*
 * Indexes entities by type in per-type lists, with duplicate-free registration and lazy
 * enumeration of all entities or of one type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EntityManager : MonoBehaviour
{
	Dictionary<EntityType, List<Entity>> indexedEntities = new Dictionary<EntityType, List<Entity>>();
	
	public IEnumerable<Entity> allEntities
	{
		get
		{
			foreach(KeyValuePair<EntityType, List<Entity>> entry in indexedEntities)
			{
				foreach(Entity e in entry.Value)
				{
					yield return e;
				}
			}
		}
	}
	
	public bool Subscribe(Entity entity)
	{
		List<Entity> entitiesOfType;
		// Lists are created on first use and kept even once emptied.
		if(!indexedEntities.TryGetValue(entity.type, out entitiesOfType))
		{
			entitiesOfType = new List<Entity>();
			indexedEntities.Add(entity.type, entitiesOfType);
		}
		
		// Returns false when the entity is already registered, so a repeated subscribe adds
		// nothing.
		bool isNotContained = !entitiesOfType.Contains(entity);
		if(isNotContained)
			entitiesOfType.Add(entity);
		
		return isNotContained;
	}

	public bool Unsubscribe(Entity entity)
	{
		List<Entity> entitiesOfType;
		// Looks up by the entity's current type, so call this before that type changes.
		if(indexedEntities.TryGetValue(entity.type, out entitiesOfType))
			return entitiesOfType.Remove(entity);
		
		return false;
	}
	
	/// <summary>
	/// Unknown types yield nothing. Enumeration is lazy, so subscribing or unsubscribing while
	/// iterating changes the list mid-loop and throws.
	/// </summary>
	public IEnumerable<Entity> GetEntitiesByType(EntityType type)
	{
		List<Entity> ofType;
		if(indexedEntities.TryGetValue(type, out ofType))
		{
			foreach(Entity e in ofType)
			{
				yield return e;
			}
		}
		else
		{
			yield break;
		}
	}
}
