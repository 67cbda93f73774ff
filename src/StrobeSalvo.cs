/*
 * Special move that plays a firing animation under a hard cut to the player's animated camera,
 * then hands the camera back and blends the animation out. Activate keeps the first target, which
 * TargetInput ranks as the one most directly ahead. ShootStrobe launches one strobe toward a point
 * 1000 units along the player's forward, with the player as owner so its hits count as the
 * player's.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class StrobeSalvo : SpecialMove
{
	private const string PLAYER_ANIM = "special_StrobeSalvo";
	private const float MAX_OFFSET = 5f;

	public GameObject strobe;
	public ParticleSystem muzzleFlash;

	private int tubeIndex;
	private LivingEntity target;

	public override LivingEntity primaryTarget
	{
		get { return target; }
	}

	public override Coroutine Activate(IEnumerable<Entity> targets)
	{
		target = targets.FirstOrDefault() as LivingEntity;

		return StartCoroutine(DoMove());
	}

	private IEnumerator DoMove()
	{
		playerAnimation.CrossFade(PLAYER_ANIM);

		Debug.Log("cameraObstr:" + cameraObstructionFader);
		control.HardCut(animatedCam, 5);
		// Culling stays disabled for the whole animation and is enabled again, with the same
		// caller, after the blend-out.
		cameraObstructionFader.DisableCullToRobot(this);

		while (playerAnimation.isPlaying && playerAnimation[PLAYER_ANIM].normalizedTime < 1)
		{
			yield return null;
		}

		control.CrossFade(null, 0.5f, 5);
		playerAnimation.Blend(PLAYER_ANIM, 0, 0.2f);
		yield return new WaitForSeconds(0.2f);

		playerAnimation.Stop(PLAYER_ANIM);
		cameraObstructionFader.EnableCullToRobot(this);
	}

	private void ShootStrobe()
	{
		muzzleFlash.Play();

		Vector3 lookAt = player.targetPoint.position + player.transform.forward * 1000;
		GameObject boltObj = Instantiate(strobe, transform.position, transform.rotation) as GameObject;
		Strobe bolt = boltObj.GetComponent<Strobe>();
		bolt.Launch(lookAt, player.gameObject);
	}
}
