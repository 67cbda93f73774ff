/*
 * Sinks and tilts a building over 0.6 seconds on each hit, by an amount scaled to the damage. Once
 * health is at or below zero, it also starts the fire effect if one is set.
 */
using System;
using System.Collections;
using UnityEngine;

public class CollapseOnHit : MonoBehaviour
{
	public HealthStatus healthStatus;
	public Transform building;
	public float height;

	public ParticleSystem fire;

	private void OnEnable()
	{
		healthStatus.onHit.Subscribe( OnHit );
	}

	private void OnDisable()
	{
		healthStatus.onHit.Unsubscribe( OnHit );
	}

	void OnHit( DamageInfo info )
	{
		// Damage of 50 gives 0.5, lowering the building by half of height, and 100 or more gives
		// the full drop; each hit starts from the current position, so drops add up.
		StartCoroutine( Collapse( Mathf.Clamp( info.amount/100f, 0f, 1f ) ) );

		if( healthStatus.health <= 0 && fire != null )
		{
			fire.Play();
		}
	}

	IEnumerator Collapse( float damagePercentage )
	{
		var pos = building.position;
		var tPos = pos;
		tPos.y -= height * damagePercentage;

		var t = new Timer(0.6f);

		while( t )
		{
			building.position = Vector3.Lerp(pos, tPos, t.progress);
			building.eulerAngles += new Vector3( damagePercentage * 10f * Time.deltaTime, damagePercentage * 5f * Time.deltaTime, damagePercentage * 5f * Time.deltaTime );
			yield return null;
		}
	}
}
