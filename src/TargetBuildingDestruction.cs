/*
 * Plays the building's animation clip on start and exposes its AnimationState. The other methods
 * control that clip from outside. WaitForDamage freezes the clip until health falls to a
 * threshold. The collapse methods play or stop every particle system under collapseEffect.
 * DoDamage raycasts from damagePos to spawn debris and mark the destruction mask.
 */
using UnityEngine;
using System.Collections;

public class TargetBuildingDestruction : MonoBehaviour {
	public HealthStatus healthStatus;
	public new Animation animation;
	public LayerMask layerMask;
	private ImpactDebrisSpawner _debrisSpawner;
	private DestructionMask _destructionMask;
	public Transform damagePos;
	ImpactDebrisSpawner debrisSpawner {
		get {
			// Searches this object's parents on first access, then caches the result.
			return _debrisSpawner ?? (_debrisSpawner = Hierarchy.GetComponentInParents<ImpactDebrisSpawner>(transform));
		}
	}
	DestructionMask destructionMask {
		get {
			return _destructionMask ?? (_destructionMask = Hierarchy.GetComponentInParents<DestructionMask>(transform));
		}
	}
	string anim;
	AnimationState anis;
	public GameObject collapseEffect;

	public AnimationState state {
		get{
			return anis;
		}
	}
	// Use this for initialization
	void Start () {
		anim = animation.clip.name;
		anis = animation[anim];
		animation.Play();
	}

	void WaitForDamage(string val) {
		// The threshold arrives as text: for example, "50" parses to 50f and holds the clip until
		// health is at or below 50.
		float f = float.Parse(val);
		StartCoroutine(DoWaitForDamage(f));
	}

	IEnumerator DoWaitForDamage(float val) {
		// Speed 0 freezes the clip in place. Setting it back to 1 resumes normal playback once
		// health is no longer above the threshold.
		anis.speed = 0f;
		while (healthStatus.health > val) yield return null;
		anis.speed = 1f;
	}

	void DoCollapseEffect() {
		foreach (var p in collapseEffect.GetComponentsInChildren<ParticleSystem>()) {
			p.Play();
		}
	}

	void StopCollapseEffect () {
		foreach (var p in collapseEffect.GetComponentsInChildren<ParticleSystem>()) {
			p.Stop();
		}
	}

	void DoDamage(){
		RaycastHit hit;
		var ray = new Ray(damagePos.position, damagePos.forward);
		// Only a hit within 200 units on layerMask spawns debris at the hit point and passes the
		// same ray to the destruction mask.
		if (Physics.Raycast(ray, out hit, 200f, layerMask)){
			debrisSpawner.DoSpawn(hit.point, hit.normal, 50f);
			destructionMask.Hit(ray);
		}

	}
}
