/*
 * Once the game starts, checks every frame whether any kaiju is in range and roughly in front. The
 * result switches the character's animation parameters into or out of combat mode. The range used
 * depends on the current mode, so entering and leaving combat stance can use different distances.
 * The entity manager, transform and animation parameter manager are each looked up on first use
 * and then cached.
 */
using UnityEngine;
using SLinq;

public class JaegerAssumeCombatStance : MonoBehaviour
{
	private EntityManager entityManager
	{
		get
		{
			return _entityManager ?? (_entityManager = Hierarchy.GetComponentWithTag<EntityManager>("EntityManager"));
		}
	}

	private EntityManager _entityManager;

	private Transform trans
	{
		get
		{
			if( _trans == null )
				_trans = transform;
			return _trans;
		}
	}

	private Transform _trans;

	private CharacterMecanimParameterManager mcAnim
	{
		get { return _mcAnim ?? (_mcAnim = Hierarchy.GetComponentInParents<Entity>(trans).GetComponentInChildren<CharacterMecanimParameterManager>()); }
	}
	
	private CharacterMecanimParameterManager _mcAnim;
	
	public Range gotoCombatStanceRange;
	public Range gotoPassiveStanceRange;
	public float minimumDotForCombatStance;
	
	private bool inCombatMode;
	
	private Range currentRange
	{
		// While in combat mode, the passive range decides when to leave it. Otherwise, the combat
		// range decides when to enter it.
		get { return mcAnim.IsCombatMode() ? gotoPassiveStanceRange : gotoCombatStanceRange; }
	}

	private void Awake()
	{
		// Start disabled until the game starts
		enabled = false;
	}

	private void OnGameStart()
	{
		enabled = true;
	}

	private void Update()
	{
		var kaiju = entityManager.GetEntitiesByType(EntityType.Kaiju);
		var inFrontClose = kaiju.Where( k => IsInRangeAndInFront( k ) );
		
		inCombatMode = inFrontClose.Any();
		
		mcAnim.SetCombatMode( inCombatMode );
	}

	private bool IsInRangeAndInFront(Entity k)
	{
		var kPos = k.transform.position;
		var inRange = currentRange.InRange( trans.position, kPos );
		if( !inRange )
			return false;
		
		// Y is flattened so a height difference doesn't lower the dot product. With
		// minimumDotForCombatStance at 0.5, a kaiju counts as in front within 60 degrees either
		// side of forward.
		var kDir = Math.FlattenY( kPos - trans.position ).normalized;
		var dot = Vector3.Dot( kDir, trans.forward );
		var inFrontEnough = dot > minimumDotForCombatStance;
		return inFrontEnough;
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.matrix = trans.localToWorldMatrix;

		// acos of the dot threshold gives the half-angle of the drawn cone. For example, 0.5 gives
		// a cone from -60 to 60 degrees.
		float angle = Mathf.Acos( minimumDotForCombatStance );
		angle = angle * Mathf.Rad2Deg;

		Gizmos.color = inCombatMode ? Color.yellow : Color.green;
		GizmosUtils.DrawRangeAreaXZ( Vector3.zero, currentRange.minDistance, currentRange.maxDistance, -angle, angle );
	}
}
