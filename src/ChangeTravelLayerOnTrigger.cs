/*
 * When a navigation entity of the chosen type enters the trigger, sets its travel layers once;
 * processed entities are skipped on later entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeTravelLayerOnTrigger : MonoBehaviour {
	
	public int travLayer = 1;
	public EntityType entityType = EntityType.Kaiju;
	
	private List<NavigationEntity> processed = new List<NavigationEntity>();
	
	void OnTriggerEnter(Collider other){
		NavigationEntity ne = Hierarchy.GetComponentInParents<NavigationEntity>(other.transform);
		// Entities of another type are never recorded, so they are checked again on each entry.
		if(ne == null || processed.Contains(ne)) return;
		
		Entity eye = ne.gameObject.GetComponentInChildren<Entity>();
		if(eye != null && eye.type == entityType){
			ne.travelLayers = travLayer;
			processed.Add (ne);
		}
	}
}
