/*
 * Drives rocket charge visuals from combat events and the combat charge level. Charging starts
 * burn effects and a light, full charge swaps in full-burn effects and a second colour, and
 * stopping waits for the charge to drain before shutting everything off. chargeVal is refreshed
 * every frame and is the only value the coroutines wait on.
 */
using UnityEngine;
using System.Collections;

public class RocketFX : MonoBehaviour 
{	
	public A_Combat combat;
	
	public ParticleSystem[] burnSystems;
	public ParticleSystem[] fullBurnSystems;
	public ParticleSystem[] refractSystems;
	
	public ParticleSystem[] smokeSystems;
	
	public ParticleSystem[] startSystems;
	
	public Color col1;
	public Color col2;
	
	public Light light;
	
	public CombatEvents combatEvents;
	
	float chargeVal;
	
	void OnEnable()
	{
		combatEvents.onChargeStarted += StartFX;
		combatEvents.onAttackStarted += StopFX;
		combatEvents.onChargeEnded += StopFX;
	}
	
	void OnDisable()
	{
		combatEvents.onChargeStarted -= StartFX;
		combatEvents.onAttackStarted -= StopFX;
		combatEvents.onChargeEnded -= StopFX;
	}
	
	public void StartFX()
	{
		light.enabled = true;
		light.color = col1;
		fullyCharged = false;
		foreach(ParticleSystem sys in burnSystems)
		{
			sys.Play();
		}
		
		foreach(ParticleSystem sys in refractSystems)
		{
			sys.Play();
		}
		StartCoroutine(DoChange());
	}
	
	public void StartSmokeFX()
	{
		// Smoke plays only after DoChange has marked a full charge.
		if(fullyCharged)
		{
			foreach(ParticleSystem sys in smokeSystems)
			{
				sys.Play();
			}
		}
	}
	
	public void StopFX()
	{
		// Cancels a pending DoChange, so the effects cannot switch to full burn after a stop.
		StopAllCoroutines();
		
		StartCoroutine(DoStopEffects());
	}
	
	IEnumerator DoStopEffects()
	{
		// Effects stay on until the charge falls to 0.05 or below.
		while(chargeVal > 0.05f)
			yield return null;
		foreach(ParticleSystem sys in burnSystems)
		{
			sys.Stop();
		}
		
		foreach(ParticleSystem sys in smokeSystems)
		{
			sys.Stop();
		}
		
		foreach(ParticleSystem sys in fullBurnSystems)
		{
			sys.Stop();
		}
		
		foreach(ParticleSystem sys in refractSystems)
		{
			sys.Stop();
		}
		
		fullyCharged = false;
		light.enabled = false;
	}
	
	bool fullyCharged;
	IEnumerator DoChange()
	{
		// A charge of at least 0.99 counts as full.
		while(chargeVal < 0.99f)
			yield return null;
		
		fullyCharged = true;
		light.color = col2;
		foreach(ParticleSystem sys in burnSystems)
		{
			sys.Stop();
		}
		
		foreach(ParticleSystem sys in fullBurnSystems)
		{
			sys.Play();
		}
	}
	
	public void StartCharge()
	{
		chargeVal = combat.chargeMagnitude;
	}
	
	void Update() 
	{
		chargeVal = combat.chargeMagnitude;
	}
}
