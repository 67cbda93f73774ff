/*
 * Player special move that plays the pulse gauntlet clip under a hard cut to the animated camera,
 * waits one extra second after it ends, then fades the camera back and blends the clip out over
 * 0.4 s. Charge, Blast and EndBlast drive the effects in that order: Charge starts the charge
 * particles, a shake and the light; Blast stops the particles, spawns the beam and shakes again;
 * EndBlast turns the light off. DoHit and SlowDown act only on a LivingEntity target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SLinq;

[AddComponentMenu(AddComponentMenuNames.SPECIAL_ATTACKS + " Pulse Gauntlet")]
public class PulseGauntlet : SpecialMove
{
	private const string PLAYER_ANIM = "special_PulseGauntlet";

	private const float DAMAGE = 50f;

	private Vector3 originalPosition;
	private Vector3 originalScale;

	public GameObject chargeFx;
	private ParticleSystem[] sys;
	public Light light;

	private LivingEntity target;

	public Transform beamPos;
	public GameObject beam;
	private AdditiveShakeCam shakeCam;
	public ShakeSettings chargesettings;
	public ShakeSettings settings;

	public override LivingEntity primaryTarget { get { return target; } }

	protected override void Start()
	{
		base.Start();
		light.enabled = false;
		// The shake component is added once here and reused by Charge and Blast.
		shakeCam = gameObject.AddComponent(typeof(AdditiveShakeCam)) as AdditiveShakeCam;
	}

	public override Coroutine Activate(IEnumerable<Entity> targets)
	{
		target = targets.FirstOrDefault() as LivingEntity;
		return StartCoroutine(DoMove());
	}

	IEnumerator DoMove()
	{
		playerAnimation.CrossFade(PLAYER_ANIM);
		control.HardCut(animatedCam, 5);
		cameraObstructionFader.DisableCullToRobot(this);

		while (playerAnimation.isPlaying && playerAnimation[PLAYER_ANIM].normalizedTime < 1)
			yield return null;

		yield return new WaitForSeconds(1);
		control.CrossFade(null, 0.5f, 5);
		playerAnimation.Blend(PLAYER_ANIM, 0, 0.4f);
		yield return new WaitForSeconds(0.4f);
		playerAnimation.Stop(PLAYER_ANIM);

		cameraObstructionFader.EnableCullToRobot(this);
	}

	void DoHit()
	{
		if (target != null)
		{
			DamageCollider collider = target.GetComponentInChildren<DamageCollider>();
			if (collider != null)
				collider.TakeDamage(new DamageInfo(player.gameObject,
													DamageType.MELEE,
													DAMAGE,
													true));
		}
	}

	void Charge()
	{
		// sys is filled here and read by Blast, so Charge has to run before Blast.
		sys = chargeFx.GetComponentsInChildren<ParticleSystem>();
		foreach (ParticleSystem s in sys)
		{
			s.Play();
		}
		shakeCam.DoPulseShake(chargesettings);
		light.enabled = true;
	}

	void Blast()
	{
		foreach (ParticleSystem s in sys)
		{
			s.Stop();
		}
		Instantiate(beam, beamPos.position, beamPos.rotation);
		shakeCam.DoPulseShake(settings);
	}

	void EndBlast()
	{
		light.enabled = false;
	}

	IEnumerator SlowDown()
	{
		if (target != null)
		{
			TimeManager.AddTimeModifier(this, 0.25f);
			Timer t = new Timer(0.5f, true);
			while (t)
				yield return null;
			TimeManager.RemoveTimeModifier(this);
		}
	}
}
