/*
 * Tracks enemies that have targeted this entity and lets one of them at a time attack it, exposed
 * through currentAttacker. Target events put an enemy's NavigationEntity into the out-of-range
 * list, and Update moves entries between the two lists by distance. The ManagePermissions
 * coroutine picks an attacker from the in-range list, holds it on a Timer(3f), clears it on a
 * Timer(1f), and repeats. It is restarted when the current attacker dies and on every frame with
 * exactly one enemy in range.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class AttackerDistribution : BaseInput {
	private Entity _entity;
	private NavigationEntity _navigationEntity;
	private Transform _trans;
	
	// for readability
	private List<NavigationEntity> enemiesInRange	= new List<NavigationEntity>();
	/// <summary>
	/// An enemy sits in at most one of the two lists: OnTargetAcquired checks both before adding,
	/// and ManageAttackers only moves entries between them.
	/// </summary>
	private List<NavigationEntity> enemiesOutOfRange= new List<NavigationEntity>();
	public Range activationRange	= new Range(0f, 120f);
	/// <summary>
	/// The deactivation range is wider than the activation range. An enemy promoted within 120 is
	/// only demoted past 150, so between 120 and 150 it stays in whichever list it is already in.
	/// </summary>
	public Range deactivationRange	= new Range(0f, 150f);
	
	/// <summary>
	/// When true, the random pick is replaced by the in-range enemy closest to straight ahead.
	/// </summary>
	public bool onlyPickStraightest = true;
	
	#region UTIL
	private Entity entity {
		get {
			return _entity ?? (_entity = Hierarchy.GetComponentInParents<Entity>(transform));
		}
	}
	private NavigationEntity navigationEntity {
		get {
			// Depends on entity resolving first, since the search runs under the entity's
			// GameObject.
			return _navigationEntity ?? (_navigationEntity = entity.gameObject.GetComponentInChildren<NavigationEntity>());
		}
	}
	private Transform trans {
		get {
			if(_trans == null)
				_trans = transform;
			return _trans;
		}
	}
	#endregion
	
	#region MONO
	void OnEnable() {
		GameEvents.onTargetAcquired.Subscribe(OnTargetAcquired);
		GameEvents.onTargetLost.Subscribe(OnTargetLost);
		GameEvents.onDeath.Subscribe(OnDeath);
		// Started by name so that StopCoroutine("ManagePermissions") can stop and restart it.
		StartCoroutine("ManagePermissions");
	}
	
	void OnDisable() {
		GameEvents.onTargetAcquired.Unsubscribe(OnTargetAcquired);
		GameEvents.onTargetLost.Unsubscribe(OnTargetLost);
		GameEvents.onDeath.Unsubscribe(OnDeath);
		StopCoroutine("ManagePermissions");
	}
	
	void OnDeath (DamageInfo damageInfo)
	{
		if(damageInfo.victim == null)
			return;
		NavigationEntity navi = damageInfo.victim.GetComponentInChildren<NavigationEntity>();
		if(navi != null) {
			enemiesInRange.Remove(navi);
			enemiesOutOfRange.Remove(navi);
			
			// Restarting picks a new attacker at once instead of waiting out the hold on a dead
			// one.
			if(currentAttacker == navi) {
				StopCoroutine("ManagePermissions");
				StartCoroutine("ManagePermissions");
			}
		}
	}
	
	void OnTargetAcquired (Entity combatant, Entity target) {
		if(target != entity)
			return;
		NavigationEntity navi = combatant.GetComponentInChildren<NavigationEntity>();
		// New combatants always start out of range; the next Update promotes them if they are
		// close enough.
		if(!enemiesOutOfRange.Contains(navi) && !enemiesInRange.Contains(navi))
			enemiesOutOfRange.Add(navi);
	}
	
	void OnTargetLost (Entity combatant, Entity target)
	{
		if(target != entity)
			return;
		
		NavigationEntity navi = combatant.GetComponentInChildren<NavigationEntity>();
		enemiesInRange.Remove(navi);
		enemiesOutOfRange.Remove(navi);
	}
	
	void Update() {
		ManageAttackers();
	}
	#endregion
	
	/// <summary>
	/// Destroyed entries are removed first, so the range checks never read a destroyed position.
	/// Every loop runs backwards so that RemoveAt does not skip the following element.
	/// </summary>
	private void ManageAttackers() {
		// clean out destroyed navigation entities
		for(int i = enemiesInRange.Count - 1; i >= 0; i--) {
			NavigationEntity navi = enemiesInRange[i];
			if(navi == null) {
				enemiesInRange.RemoveAt(i);
			}
		}
		for(int i = enemiesOutOfRange.Count - 1; i >= 0; i--) {
			NavigationEntity navi = enemiesOutOfRange[i];
			if(navi == null) {
				enemiesOutOfRange.RemoveAt(i);
			}
		}
		// promote out of range to in range
		for(int i = enemiesOutOfRange.Count - 1; i >= 0; i--) {
			NavigationEntity navi = enemiesOutOfRange[i];
			if(activationRange.InRange(navigationEntity.position, navi.position)) {
				enemiesOutOfRange.RemoveAt(i);
				enemiesInRange.Add(navi);
			}
		}
		// demote in range to out of range
		for(int i = enemiesInRange.Count - 1; i >= 0; i--) {
			NavigationEntity navi = enemiesInRange[i]; 
			if(!deactivationRange.InRange(navigationEntity.position, navi.position)) {
				enemiesInRange.RemoveAt(i);
				enemiesOutOfRange.Add(navi);
			}
		}
		
		// Runs every frame while one enemy is in range, so that enemy is reselected each frame and
		// the pause phase never starts.
		if(enemiesInRange.Count == 1) {
			StopCoroutine("ManagePermissions");
			StartCoroutine("ManagePermissions");
		}
	}
	
	/// <summary>
	/// Null during the pause phase or when no non-null pick exists.
	/// </summary>
	public NavigationEntity currentAttacker {
		get; private set;
	}
	
	IEnumerator ManagePermissions() {
		while(true) {
			for(int i = enemiesInRange.Count - 1; i >= 0; i--) {
				NavigationEntity navi = enemiesInRange[i];
				if(navi == null) {
					enemiesInRange.RemoveAt(i);
				}
			}
			
			// attacker selection algorithm:
			float dottest = -1f;
			NavigationEntity attacker = enemiesInRange.PickRandom();
			if(onlyPickStraightest) {
				foreach(NavigationEntity navi in enemiesInRange) {
					Vector3 toNavi = (navi.position - navigationEntity.position).FlattenY().normalized;
					float dot = Vector3.Dot(toNavi, trans.forward);
					if(dot > dottest) {
						dottest = dot;
						attacker = navi;
					}
				}
			}
			if(attacker != null) {
				currentAttacker = attacker;
			}
			
			Timer t = new Timer(3f);
			while(t) {
				yield return null;
			}
			
			// Pause during which no enemy has permission.
			currentAttacker = null;
			
			t = new Timer(1f);
			while(t) {
				yield return null;
			}
			
			yield return null;
		}
	}
	
	void OnDrawGizmos() {
		GizmosUtils.DrawCircleXZ (navigationEntity.position, activationRange.minDistance);
		GizmosUtils.DrawCircleXZ (navigationEntity.position, activationRange.maxDistance);
		GizmosUtils.DrawCircleXZ (navigationEntity.position, deactivationRange.minDistance);
		GizmosUtils.DrawCircleXZ (navigationEntity.position, deactivationRange.maxDistance);
		
		if(currentAttacker != null) {
			// The offset falls from 20 to near 0 every half second, so at time 0.25 it is 10. This
			// makes the arrow bob.
			Vector3 vo = Vector3.up * 20f - Vector3.up * 20f * (Time.time % 0.5f);
			GizmosUtils.DrawGradientArrow(currentAttacker.position + vo + Vector3.up * 120f, -Vector3.up * 60f, 20f, 30f, Vector3.right, Color.green, Color.green);
			// A second arrow on the perpendicular plane, so the marker is visible from either
			// side.
			GizmosUtils.DrawGradientArrow(currentAttacker.position + vo + Vector3.up * 120f, -Vector3.up * 60f, 20f, 30f, Vector3.forward, Color.green, Color.green);
		}
	}
}
