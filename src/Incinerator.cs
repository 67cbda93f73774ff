/*
 * Player special move that plays the incineration clip under a hard cut to the animated camera,
 * then fades the camera back and blends the clip out over 0.2 s. StartEmit turns on the particles
 * and lights and starts DoDamage, which spawns a FireProjectile from the player's target point
 * every 0.1 s until EndEmit stops it and turns the effects off.
 */
using System.Collections;
using UnityEngine;
using System.Linq;

[AddComponentMenu(AddComponentMenuNames.SPECIAL_ATTACKS + " Incinerator")]
public class Incinerator : SpecialMove
{
	private const string PLAYER_ANIM = "Special_Incineration";

	private const float DAMAGE_INTERVAL = 0.1f;

	public GameObject projectile;
	public ParticleSystem[] particles;
	public Light[] lights;

	private Entity target;

	public override Coroutine Activate(System.Collections.Generic.IEnumerable<Entity> targets)
	{
		target = targets.FirstOrDefault();
		return StartCoroutine(DoMove());
	}

	public override LivingEntity primaryTarget { get { return target as LivingEntity; } }

	IEnumerator DoMove()
	{
		playerAnimation.CrossFade(PLAYER_ANIM);
		control.HardCut(animatedCam, 5);
		cameraObstructionFader.DisableCullToRobot(this);

		while (playerAnimation.isPlaying && playerAnimation[PLAYER_ANIM].normalizedTime < 1)
			yield return null;

		control.CrossFade(null, 0.5f, 5);
		playerAnimation.Blend(PLAYER_ANIM, 0, 0.2f);
		yield return new WaitForSeconds(0.2f);
		playerAnimation.Stop(PLAYER_ANIM);

		cameraObstructionFader.EnableCullToRobot(this);
	}

	void StartEmit()
	{
		foreach (ParticleSystem particle in particles)
			particle.Play();
		foreach (Light light in lights)
			light.enabled = true;
		// Started by name so that EndEmit can stop it with the same string; StopCoroutine with a
		// string does not stop coroutines started from an IEnumerator.
		StartCoroutine("DoDamage");
	}

	IEnumerator DoDamage()
	{
		while (true)
		{
			ShootFire();
			yield return new WaitForSeconds(DAMAGE_INTERVAL);
		}
	}

	void ShootFire()
	{
		GameObject p = Instantiate(projectile, player.targetPoint.position , player.transform.rotation) as GameObject;
		p.GetComponent<FireProjectile>().Launch(player);
	}

	void EndEmit()
	{
		foreach (ParticleSystem particle in particles)
			particle.Stop();
		foreach (Light light in lights)
			light.enabled = false;
		StopCoroutine("DoDamage");
	}
}
