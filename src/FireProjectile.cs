/*
 * Moves straight ahead at 200 units per second after Launch and destroys itself once it has gone
 * more than 200 units, roughly one second. Each DamageCollider whose trigger it enters takes 1.15
 * fire damage credited to the launcher, so Launch must run before any contact.
 */
using UnityEngine;
using System.Collections;


public class FireProjectile : MonoBehaviour
{
	private const float DISTANCE = 200f;
	private const float SPEED = 200f;
	private const float DAMAGE_AMOUNT = 1.15f;

	private Transform trans;
	private float travelled;
	private Entity owner;

	private void Awake()
	{
		trans = transform;
	}

	public void Launch(Entity owner)
	{
		this.owner = owner;
		StartCoroutine(Fly());
	}

	IEnumerator Fly()
	{
		while (true)
		{
			Vector3 translation = trans.forward * SPEED * Time.deltaTime;
			travelled += translation.magnitude;

			trans.position += translation;

			if (travelled > DISTANCE)
				Destroy(gameObject);

			yield return null;
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		DamageCollider dCollider = col.GetComponent<DamageCollider>();
		if (dCollider != null)
			dCollider.TakeDamage(new DamageInfo(owner.gameObject, DamageType.FIRE, DAMAGE_AMOUNT));
	}
}
