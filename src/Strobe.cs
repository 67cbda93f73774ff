/*
 * Homing projectile. Launch starts a per-frame flight that steers toward a point and explodes on
 * the first target-layer hit or once the flight timer runs out. The blast damage is credited to
 * its owner.
 */
using System.Collections;
using UnityEngine;

public class Strobe : MonoBehaviour
{
	private const float SPEED = 800f;
	private const float MAX_ROT_ANGLE = 90f;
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
		{
			Debug.Log("Already launched");
		}

		launched = true;
		this.owner = owner;

		StartCoroutine(Fly(target));
	}

	private IEnumerator Fly(Vector3 target)
	{
		Timer flightTimer = new Timer(MAX_FLIGHT_TIME);

		while (true)
		{
			Vector3 toTarget = (target - trans.position).normalized;
			// Turns at most 90 degrees per second; at 60 fps that is 1.5 degrees per frame, so
			// sharp turns take several frames.
			trans.forward = Vector3.RotateTowards(trans.forward, toTarget, MAX_ROT_ANGLE * Mathf.Deg2Rad * Time.deltaTime, 0f);

			Vector3 translation = trans.forward * SPEED * Time.deltaTime;

			RaycastHit hit;
			// The ray spans exactly this frame's travel, 800 units per second or about 13.3 units
			// per frame at 60 fps, so colliders between frames are not passed over. On timeout
			// hit.collider is null and Hit only explodes.
			if (Physics.Raycast(trans.position, trans.forward, out hit, translation.magnitude, targetLayers) || !flightTimer)
			{
				Hit(hit.collider);
				yield break;
			}

			trans.position += translation;

			yield return null;
		}
	}

	private void Hit(Collider collider)
	{
		if (collider != null)
		{
			DamageCollider damageCollider = Hierarchy.GetComponentInParents<DamageCollider>(collider.transform);

			if (damageCollider != null)
			{
				damageCollider.TakeDamage(new DamageInfo(owner, DamageType.BLAST, DAMAGE, false, false, false, true));
			}
		}

		Instantiate(explosion, trans.position, trans.rotation);

		AudioPlayer.Blast(Arrays.PickRandom(explosionSounds), trans.position);
		Destroy(gameObject);
	}
}
