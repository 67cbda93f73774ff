/*
 * Raises the score of entities that recently hit this one. Each hit from a culprit that has an
 * Entity adds a grudge worth grudgeWeight. Grudges lose forgivenessFactor per second and are
 * removed at zero, and Modify adds every live grudge held against the candidate. With the defaults
 * a single hit adds 100 and decays to nothing in 100 seconds; two hits stack to 200.
 */
using System.Collections.Generic;
using UnityEngine;

public class TSM_Grudge : TargetScoringModifier
{
	[System.Serializable]
	private class Grudge
	{
		public Entity offender;
		public float weight;
	}
	
	public HealthStatus health;
	public float grudgeWeight = 100;
	public float forgivenessFactor = 1;
	
	private List<Grudge> grudges = new List<Grudge>();
	
	private void OnEnable()
	{
		health.onHit.Subscribe( OnWasDamaged );
	}
	
	private void OnDisable()
	{
		health.onHit.Unsubscribe( OnWasDamaged );
	}
	
	private void OnWasDamaged( DamageInfo info )
	{
		var e = info.culprit.GetComponentInChildren<Entity>();
		if ( e == null )
		{
			return;
		}
		
		MakeNewGrudge( e );
	}
	
	public void MakeNewGrudge( Entity entity )
	{
		var newGrudge = new Grudge();
		newGrudge.offender = entity;
		newGrudge.weight = grudgeWeight;
		grudges.Add( newGrudge );
	}
	
	private void Update()
	{
		// Iterates backwards so that RemoveAt does not skip the element shifted into the removed
		// slot.
		for ( int i = grudges.Count - 1; i >= 0; i-- )
		{
			var grudge = grudges[i];
			grudge.weight -= Time.deltaTime * forgivenessFactor;
			
			if ( grudge.weight <= 0 )
			{
				grudges.RemoveAt( i );
			}
		}
	}
	
	public override CombatTargeting.CombatTargetScore Modify( CombatTargeting.CombatTargetScore combatTargetScore )
	{
		foreach( var g in grudges )
		{
			if ( g.offender == combatTargetScore.entity )
			{
				combatTargetScore.weight += g.weight;
			}
		}
		
		return combatTargetScore;
	}
}
