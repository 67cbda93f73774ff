/*
 * Drives one helicopter. When struck, it plays a hit animation and raises a rate-limited
 * under-attack event. When a robot loads, it builds a payload copied from a random robot bone and
 * gives it random colors. After death, it plays a crash animation and then destroys itself.
 * SpawnedFrom must run before the first Update, because Update reads the stored health status and
 * reports the kill to the stored spawner. The deathTriggered flag makes sure that kill is reported
 * only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class ChopperLogic : MonoBehaviour
{
	private ChoppersAndKaiju spawner;
	private HealthStatus status;

	public DamageCollider coll;
	public HeliCables cables;
	public Transform explosionPos;
	public GameObject explosionFX;
	public Transform spawnLocation;

	public List<GameObject> ragdollify;

	public Animation animator;
	public string hitAnim;
	public string crashAnim;

	float lastEventTime;
	public float underattackEventCooldown = 5f;

	public ParticleSystem[] smokeTrails;

	void OnEnable()
	{
		GameEvents.onRobotLoaded.Subscribe(OnRobotLoaded);
		coll.onHit.Subscribe( OnHit );
	}

	void OnDisable()
	{
		GameEvents.onRobotLoaded.Unsubscribe(OnRobotLoaded);
		coll.onHit.Unsubscribe( OnHit );
	}

	void OnHit( DamageInfo info )
	{
		// Hits from Building entities are ignored: no hit animation and no event.
		if( info.culprit.GetComponentInChildren<Entity>().type != EntityType.Building )
		{
			animator.Play( hitAnim );

			// Starting from lastEventTime 0 with the 5 second cooldown, hits at 6s, 9s and 12s
			// raise the event at 6s and 12s, while the 9s hit only animates.
			if(Time.time - lastEventTime > underattackEventCooldown)
			{
				lastEventTime = Time.time;
				GameEvents.OnHelicopterUnderAttack( GetComponentInChildren<Entity>() );
			}
		}
	}

	void OnRobotLoaded(RobotHandle robot)
	{
		Renderer matter;
		MeshFilter filter;

		// Randomize a few things
		do {
			var bone = Arrays.PickRandom(robot.boneConnections.bones.Values);
			matter = bone.GetComponentInChildren<Renderer>();
			filter = bone.GetComponentInChildren<MeshFilter>();

			// In a do-while, continue jumps to the while test, which is still true here, so
			// another random bone is tried.
			if (matter == null || filter == null)
				continue;

			var payload = new GameObject("Payload");
			var pf = payload.AddComponent<MeshFilter>();
			pf.mesh = filter.sharedMesh;
			var pr = (Renderer)payload.AddComponent<MeshRenderer>();
			pr.material = matter.sharedMaterial;

			payload.transform.parent = spawnLocation;
			// Offsetting by the negated mesh bounds center centers the copied mesh on
			// spawnLocation.
			payload.transform.localPosition = -filter.sharedMesh.bounds.center;
			payload.transform.localRotation = Quaternion.identity;

			// Brightness is capped at half its range, while hue and saturation span 0 to 1.
			var primary = new HSBAColor(Random.value, Random.value, Random.value * 0.5f, 1f);
			var secondary = new HSBAColor(Random.value, Random.value, Random.value * 0.5f, 1f);
			var decal = new HSBAColor(Random.value, Random.value, Random.value * 0.5f, 1f);

			pr.material.SetColor("_PrimaryColor", primary.ToRGB());
			pr.material.SetColor("_SecondaryColor", secondary.ToRGB());
			pr.material.SetColor("_DecalColor", decal.ToRGB());
		} while (matter == null || filter == null);
	}

    public void SpawnedFrom( ChoppersAndKaiju spawner )
    {
        this.spawner = spawner;

        status = GetComponent<HealthStatus>();
    }

    void Update()
    {
        if (status.dead && !deathTriggered)
        {
			deathTriggered = true;
            StartCoroutine("Death");

			// Tell the world I died!
			spawner.RegisterChopperKill();
        }
    }

	IEnumerator Death()
	{
		animator.Play( crashAnim );
		var anis = animator[crashAnim];

		// Waits frame by frame until the crash clip reaches its end, then removes the helicopter.
		while( anis.normalizedTime < 1f )
			yield return null;
		Destroy( gameObject );
	}

    public void Explode()
    {
        Instantiate(explosionFX, explosionPos.position, explosionPos.rotation);

        // Rotate explosion
        var rot = explosionPos.gameObject.GetComponentInChildren<Rotate>();
        if (rot != null)
            rot.Y_Rot = 250f;

		foreach( var smoke in smokeTrails )
			smoke.Play();
    }

	bool deathTriggered;
}
