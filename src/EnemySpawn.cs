/*
 * Loads the configured enemy bundle, spawns its prefab at this transform's pose, and adds the
 * spawned enemy's navigation entity to the tagged flock.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawn : MonoBehaviour 
{	
	public KaijuLoader.EnemyType enemyBundleType;
	[HideInInspector]public GameObject spawnedEnemy;
	
	IEnumerator Start() 
	{
		KaijuLoader loader = Hierarchy.GetComponentWithTag<KaijuLoader>("BundleLoader");
		KaijuLoader.KaijuHandle kaiju;
		yield return loader.LoadKaiju(enemyBundleType, out kaiju);
		
		// A load with no prefab leaves spawnedEnemy null and spawns nothing.
		if(kaiju.prefab != null)
		{
			spawnedEnemy = Instantiate(kaiju.prefab, transform.position, transform.rotation) as GameObject;
			
			FlockCreator fc = Hierarchy.GetComponentWithTag<FlockCreator>("Managers");
			fc.AddToFlock(spawnedEnemy.GetComponentInChildren<NavigationEntity>());
		}
	}
}
