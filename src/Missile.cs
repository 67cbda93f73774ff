/*
 * Homing projectile: after Launch it turns toward a fixed point at up to 60 degrees per second,
 * moves 100 units per second, and raycasts along each frame's step against targetLayers. On a hit,
 * or after 5 s, Hit deals 10 blast damage to a DamageCollider in the struck collider's parents,
 * spawns the explosion, plays a random sound and destroys the missile.
 */
using UnityEngine;
using System.Collections;

public class Missile : MonoBehaviour
{
	private const float SPEED = 100f;
	private const float MAX_ROT_ANGLE = 60f;
	private const float MAX_FLIGHT_TIME = 5f;

	private const float DAMAGE = 10f;

	public AudioAsset[] explosionSounds;
	public LayerMask targetLayers;
	public GameObject explosion;

	private bool launched;
	private Transform trans;
	private GameObject owner;

	private void Awake()
	{
		trans = transform;
	}

	public void Launch(Vector3 target, GameObject owner)
	{
		if (launched)
			Debug.Log("Already launched");
		launched = true;
		this.owner = owner;
		StartCoroutine(Fly(target));
	}

	IEnumerator Fly(Vector3 target)
	{
		Timer flightTimer = new Timer(MAX_FLIGHT_TIME);
		while (true)
		{
			Vector3 toTarget = (target - trans.position).normalized;
			trans.forward = Vector3.RotateTowards(trans.forward, toTarget, Mathf.Deg2Rad * MAX_ROT_ANGLE * Time.deltaTime, 0);
			Vector3 translation = trans.forward * SPEED * Time.deltaTime;
			RaycastHit hit = new RaycastHit();

			if (Physics.Raycast(trans.position, trans.forward, out hit, translation.magnitude, targetLayers) || !flightTimer)
			{
				// On a timeout with no ray hit, hit.collider is null, so only the explosion and
				// the sound happen.
				Hit(hit.collider);
				yield break;
			}

			trans.position += translation;

			yield return null;
		}
	}

	void Hit(Collider collider)
	{
		if (collider != null)
		{
			DamageCollider dCollider = null;
			dCollider = Hierarchy.GetComponentInParents<DamageCollider>(collider.transform);
			if (dCollider != null)
				dCollider.TakeDamage(new DamageInfo(owner, DamageType.BLAST, DAMAGE));
		}
		Instantiate(explosion, trans.position, trans.rotation);
		AudioPlayer.Blast(Arrays.PickRandom(explosionSounds), trans.position);
		Destroy(gameObject);
	}
}
