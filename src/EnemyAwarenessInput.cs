using System;
using SLinq;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Checks if any enemy is nearby. If an enemy is nearby, it's also sometimes selected for auto targeting.
/// Currently gets triggered based on distance and the look vector of the enemy entity (see properties below).
/// Otherwise it monitors incoming combat events.
/// </summary>
public class EnemyAwarenessInput : BaseInput {
	/// <summary>
	/// The opponent type.
	/// </summary>
	public EntityType opponentType = EntityType.Kaiju;
	
	/// <summary>
	/// The entity.
	/// </summary>
	public Entity entity;
	
	/// <summary>
	/// The range that has to be satisfied to get an opponent incoming.
	/// </summary>
	public Range gotoCombatStanceRange;
	
	/// <summary>
	/// The range to be satisfied so the opponent remains in passive mode (switches to it after no combat has happened for a while).
	/// </summary>
	public Range gotoPassiveStanceRange;
	
	/// <summary>
	/// The angle in which the entity is looking (directional dot product) in order for the opponent in range to be considered seen.
	/// </summary>
	public float minimumDotForCombatStance;
	
	/// <summary>
	/// The list of attackers currently attached to this input.
	/// </summary>
	protected List<Entity> attackers = new List<Entity>();
	
	/// <summary>
	/// Gets a value indicating whether opponents are in range.
	/// </summary>
	/// <value><c>true</c> if enemies are seen; otherwise, <c>false</c>.</value>
	public bool enemiesInRange {
		get; protected set;
	}
	
	/// <summary>
	/// Gets the auto target, the opponent in range that lies most straight ahead.
	/// </summary>
	/// <value>The auto target.</value>
	public Entity autoTarget {
		get; protected set;
	}
	
	/// <summary>
	/// Gets a value indicating whether an attack is incoming.
	/// </summary>
	/// <value><c>true</c> if attack incoming; otherwise, <c>false</c>.</value>
	public bool attackIncoming {
		get {
			return attackers.Any();
		}
	}
	
	/// <summary>
	/// Gets the current range we're measuring in.
	/// </summary>
	/// <value>The range.</value>
	protected Range currentRange {
		get {
			// Which range is used depends on the current state: the passive range once enemies are
			// seen, the combat range before that, which gives the switch some hysteresis.
			return enemiesInRange ? gotoPassiveStanceRange : gotoCombatStanceRange;
		}
	}
	
	#region INITIALIZATION
	protected void Awake() {
		// Stays disabled, so no Update and no combat event subscriptions, until the player enters
		// the scene.
		enabled = false;
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEntered);
	}
	
	protected void OnPlayerEntered(RobotHandle robotHandle, BundleLoader.BundleHandle sceneHandle) {
		enabled = true;
		// Unsubscribes after the first entry, so later scene entries no longer touch this
		// component.
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEntered);
	}
	#endregion
	
	#region ENTITY MANAGER
	private EntityManager _entityManager;
	
	/// <summary>
	/// Responsibility: fetching the entity manager.
	/// </summary>
	/// <value>The entity manager.</value>
	private EntityManager entityManager {
		get {
			return _entityManager ?? (_entityManager = Hierarchy.GetComponentWithTag<EntityManager>("EntityManager"));
		}
	}
	#endregion
	
	#region DIRECTION STUFF
	private Transform _trans;
	
	/// <summary>
	/// Responsibility: caching the transform.
	/// </summary>
	/// <value>The trans.</value>
	public Transform trans {
		get {
			if(_trans == null)
				_trans = transform;
			return _trans;
		}
	}
	#endregion
	
	#region ACTION STUFF
	private A_Movement _movementAction;
	
	/// <summary>
	/// Responsibility: fetching the movement action to steer.
	/// </summary>
	/// <value>The movement action.</value>
	private A_Movement movementAction {
		get {
			return _movementAction ?? (_movementAction = entity.GetComponentInChildren<A_Movement>());
		}
	}
	#endregion
	
	/// <summary>
	/// Subscribes to the combat event start and stop notifications.
	/// </summary>
	protected void OnEnable() {
		GameEvents.onCombatEventStart.Subscribe(OnIncomingStart);
		GameEvents.onCombatEventStop.Subscribe(OnIncomingStop);
	}
	
	protected void OnDisable() {
		GameEvents.onCombatEventStart.Unsubscribe(OnIncomingStart);
		GameEvents.onCombatEventStop.Unsubscribe(OnIncomingStop);
	}
	
	/// <summary>
	/// Main method that computes all opponents that are currently in range.
	/// </summary>
	protected void Update() {
		// Every opponent of the type is tested each frame, so the cost grows with the number of
		// opponents.
		IEnumerable<Entity> opponents = entityManager.GetEntitiesByType(opponentType);
		IEnumerable<Entity> opponentsInRange = opponents.Where(k => IsInRangeAndInFront(k));
		// The same lazy sequence is enumerated again in GetAutoTarget, so the range test runs
		// twice per opponent.
		enemiesInRange = opponentsInRange.Any();
		
		autoTarget = enemiesInRange ? GetAutoTarget(opponentsInRange) : null;
		
		// Combat weight is all or nothing: 1 with any enemy in range, else 0.
		movementAction.SetCombatWeight(enemiesInRange ? 1f : 0f);
		
		CleanAttackers();
	}
	
	/// <summary>
	/// Removes destroyed GO entries from attacker array.
	/// </summary>
	private void CleanAttackers() {
		// Unity null checks catch destroyed entities, which events may have left in the list.
		for(int i = attackers.Count - 1; i >= 0; i--) {
			if(attackers[i] == null) {
				attackers.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// Checks if an entity is in range / the field of view.
	/// </summary>
	/// <returns><c>true</c> if the opponent has to be considered, <c>false</c> otherwise.</returns>
	/// <param name="k">The provided opponent.</param>
	private bool IsInRangeAndInFront(Entity k) {
		// fetch the (assumed static) entity position
		Vector3 pos = k.transform.position;
		if(!currentRange.InRange(trans.position, pos))
			return false;
		
		// take a look at the directions
		Vector3 toEntity	= (pos - trans.position).FlattenY().normalized;
		float dot			= Vector3.Dot(toEntity, trans.forward);
		
		// is in field of view?
		return dot > minimumDotForCombatStance;
	}
	
	private Entity GetAutoTarget(IEnumerable<Entity> opponents) {
		// we want the straightest entity possible
		Entity targetedEntity	= null;
		// Starts at the lowest float, so any opponent given wins and the result is null only for
		// an empty set.
		float dotTest	= float.MinValue;
		
		// run throguh opponents
		foreach(Entity k in opponents) {
			Vector3 toEntity= (k.transform.position - trans.position).FlattenY().normalized;
			float dot		= Vector3.Dot(trans.forward, toEntity);
			// if we find a new straightest
			if(dot > dotTest)  {
				// remember
				dotTest = dot;
				targetedEntity = k;
			}
		}
		
		return targetedEntity;
	}
	
	/// <summary>
	/// Called when an incoming attack is initiated, targeted at this input's entity.
	/// </summary>
	/// <param name="evt">Evt.</param>
	private void OnIncomingStart(CombatEvent evt) {
		// Only attacks aimed at this entity count, and each attacker is added at most once.
		if(evt.target == entity && !attackers.Contains(evt.attacker))
			attackers.Add(evt.attacker);
	}
	
	/// <summary>
	/// Called when an incoming attack is stopped, that was targeted at this input's entity.
	/// </summary>
	/// <param name="evt">Evt.</param>
	private void OnIncomingStop(CombatEvent evt) {
		if(evt.target == entity)
			attackers.Remove(evt.attacker);
	}
	
	/// <summary>
	/// For all intents and purposes, this works as a combat behavior, since it also manages combat events. AI entities need to manage these manually.
	/// </summary>
	private Entity currentAttackTarget;
	
	/// <summary>
	/// Dispatch the start of an attack.
	/// </summary>
	public void DispatchAttackStart() {
		// Any running attack is stopped first, so listeners never see two starts in a row from
		// this entity.
		if(currentAttackTarget != null)
			DispatchAttackStop();
		// The target may be null when no enemy is in range.
		currentAttackTarget = autoTarget;
		CombatEvent evt = new CombatEvent(entity, currentAttackTarget);
		GameEvents.DispatchCombatEventStart(evt);
	}
	
	/// <summary>
	/// Dispatch the stop of an attack.
	/// </summary>
	public void DispatchAttackStop() {
		CombatEvent evt = new CombatEvent(entity, currentAttackTarget);
		GameEvents.DispatchCombatEventStop(evt);
		currentAttackTarget = null;
	}
	
	protected void OnDestroy() {
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEntered);
	}
	
	/// <summary>
	/// Draws some gizmos to visualize how this component behaves.
	/// </summary>
	protected void OnDrawGizmosSelected() {
		if(autoTarget != null) {
			Transform playerT = autoTarget.transform;
			// Half a turn per second, so the three marker arcs spin around the target.
			float spinAngle = 0.5f * Time.timeSinceLevelLoad * 360f;
			Gizmos.color = Color.green;
			GizmosUtils.DrawRangeAreaXZ(playerT.position, 20f, 30f, spinAngle - 10f, spinAngle + 10f);
			GizmosUtils.DrawRangeAreaXZ(playerT.position, 20f, 30f, spinAngle + 110f, spinAngle + 130f);
			GizmosUtils.DrawRangeAreaXZ(playerT.position, 20f, 30f, spinAngle - 130f, spinAngle - 110f);
		}
		
		Gizmos.matrix = trans.localToWorldMatrix;
		// The gizmo needs the dot as an angle: a dot of 0.5 gives acos of about 60 degrees.
		float an = Mathf.Acos(minimumDotForCombatStance);
		an *= Mathf.Rad2Deg;
		Gizmos.color = enemiesInRange ? Color.yellow : Color.green;
		GizmosUtils.DrawRangeAreaXZ(Vector3.zero, currentRange.minDistance, currentRange.maxDistance, -an, an);
	}
}
