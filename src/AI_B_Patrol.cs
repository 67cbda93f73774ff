/*
 * Walks an entity around the nearest patrol route tagged "AILocation". On activation it picks the
 * route closest to the entity and that route's closest waypoint; Behave then steers toward the
 * current waypoint and moves on to the next one once within waypointRadius. Activation and
 * deactivation also run a coroutine that fades speedModifier's percentage toward 1 over one second
 * or toward 0 over half a second. Modify therefore scales speed toward mulitplier while patrolling
 * and back to unchanged afterwards.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class AI_B_Patrol : AI_Behaviour 
{
	public MovementInput movementInput;
	private PatrolRoute _route;
	public float waypointRadius = 10;

	public SpeedModifier speedModifier = new SpeedModifier();

	public Transform currentWaypoint { get; private set; }

	/// <summary>
	/// Finds a route lazily on first read, so IsValid works before any activation; if none is found
	/// the field stays null and the search repeats on the next read.
	/// </summary>
	private PatrolRoute route
	{
		get
		{
			if ( _route == null )
			{
				_route = FindRoute();
			}
			return _route;
		}
		set
		{
			_route = value;
		}
	}

	[System.Serializable]
	public class SpeedModifier : IModifier<float> 
	{
		internal float percentage;
		public float mulitplier = 0.5f;

		public float Modify( float src )
		{
			// Lerps from 1 to mulitplier by percentage: with mulitplier 0.5 and percentage 0.5, a
			// speed of 10 becomes 10 * 0.75 = 7.5.
			return src * Mathf.Lerp( 1, mulitplier, percentage );
		}
	}

	public override bool IsValid()
	{
		if ( route == null )
		{
			return false;
		}

		return route.waypoints.Any();
	}

	public override void Behave()
	{
		float distance = ( ( currentWaypoint.position - trans.position ).sqrMagnitude );
		// Squared distances avoid a square root, and the height difference counts too; with a
		// radius of 10 the waypoint is reached within 100 squared units.
		if ( distance <= ( waypointRadius * waypointRadius ) )
		{
			// We are in the waypoint radius, switch to next waypoint
			currentWaypoint = GetNextWaypoint();
		}

		// Travel to the waypoint
		Vector3 xzDir = Math.FlattenY( currentWaypoint.position - trans.position );
		movementInput.SetMovementVector( xzDir );
	}

	protected override void OnActivate()
	{
		route = FindRoute();
		currentWaypoint = GetClosestWaypoint();
		
		// Stops any running fade by name so two fades do not fight over percentage; stopping by
		// name only affects coroutines that were started by name, which is why the string form is
		// used.
		StopCoroutine( "FadeModifier" );
		StartCoroutine( "FadeModifier", new FadeInfo( 1, 1.0f ) );
	}

	protected override void OnDeactivate()
	{
		currentWaypoint = null;
		
		StopCoroutine( "FadeModifier" );
		StartCoroutine( "FadeModifier", new FadeInfo( 0, 0.5f ) );
	}

	private IEnumerator FadeModifier( FadeInfo info )
	{
		float start = speedModifier.percentage;
		var t = new Timer( info.duration );

		while ( t )
		{
			// Starts from whatever percentage the previous fade left, so an interrupted fade
			// continues from where it stopped rather than jumping.
			speedModifier.percentage = Mathf.Lerp( start, info.targetValue, info.Ease( t.progress ) );
			yield return null;
		}

		speedModifier.percentage = info.targetValue;
	}
	
	private PatrolRoute FindRoute()
	{
		var allRoutes = Hierarchy.GetComponentsWithTag<PatrolRoute>( "AILocation" );
		var ordered = allRoutes.OrderBy( r => ( r.transform.position - trans.position ).sqrMagnitude );
		return ordered.FirstOrDefault();
	}

	private Transform GetClosestWaypoint()
	{
		if ( route == null )
		{
			return null;
		}

		var ordered = route.waypoints.OrderBy( wp => ( wp.position - trans.position ).sqrMagnitude );

		return ordered.FirstOrDefault();
	}

	private Transform GetNextWaypoint()
	{
		int currentIndex = Array.IndexOf( route.waypoints, currentWaypoint );
		// Wraps to the first waypoint after the last one; if currentWaypoint is not in the array,
		// IndexOf returns -1 and this yields index 0.
		int nextIndex = ( currentIndex + 1 ) % route.waypoints.Length;
		return route.waypoints[ nextIndex ];
	}
}
