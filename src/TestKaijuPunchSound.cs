/*
 * Subscribes to a DamageCollider's hits and, for each SUCCESS result, plays a random punch impact
 * clip at this object's position.
 */
using UnityEngine;
using System;

public class TestKaijuPunchSound : MonoBehaviour 
{
	public DamageCollider myDamageCollider;
	public AudioAsset[] punchImpactSounds;

	void Start ()
	{
		myDamageCollider.onHit.Subscribe(OnWasHit);
	}

	void OnWasHit(DamageInfo damageInfo)
	{
        if (damageInfo.result == HitResult.SUCCESS)
		{
			AudioAsset asset = Arrays.PickRandom(punchImpactSounds);
			AudioPlayer.Blast(asset, transform.position);
        }
	}

}
