/*
 * Player special move that plays the chest-launcher clip under a hard cut to the animated camera,
 * shows the extra renderers until the clip ends, then fades the camera back, blends the clip out
 * over 0.2 s and hides the renderers. The targets given to Activate are kept so that LaunchMissile
 * can fire missiles from the tubes in turn.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SLinq;


[AddComponentMenu(AddComponentMenuNames.SPECIAL_ATTACKS + " Chest Missile Launcher")]
public class ChestLauncher : SpecialMove
{
	private const string PLAYER_ANIM = "Special_AKMChestLauncher";

	private const string OPEN_ANIM = "open";
	private const string CLOSE_ANIM = "close";

	private const float MAX_OFFSET = 5f;

	public GameObject missile;
	public Transform[] tubes;
	public Animation chestAnimation;
	public Renderer[] renderers;
	private int tubeIndex;
	private IEnumerable<LivingEntity> targets;

	public override LivingEntity primaryTarget { get { return targets.FirstOrDefault(); } }

	public override Coroutine Activate(IEnumerable<Entity> targets)
	{
		this.targets = targets.Cast<LivingEntity>();
		return StartCoroutine(DoMove());
	}

	IEnumerator DoMove()
	{
		playerAnimation.CrossFade(PLAYER_ANIM);
		control.HardCut(animatedCam, 5);
		cameraObstructionFader.DisableCullToRobot(this);

		foreach (Renderer ren in renderers)
			ren.enabled = true;

		// Waits until the clip stops or reaches its end (normalizedTime 1), whichever comes first.
		while (playerAnimation.isPlaying && playerAnimation[PLAYER_ANIM].normalizedTime < 1)
			yield return null;

		control.CrossFade(null, 0.5f, 5);
		playerAnimation.Blend(PLAYER_ANIM, 0, 0.2f);
		yield return new WaitForSeconds(0.2f);
		playerAnimation.Stop(PLAYER_ANIM);

		foreach (Renderer ren in renderers)
			ren.enabled = false;

		cameraObstructionFader.EnableCullToRobot(this);
	}

	void OpenHatch()
	{
		chestAnimation.Play(OPEN_ANIM);
	}

	void CloseHatch()
	{
		chestAnimation.Play(CLOSE_ANIM);
	}

	void LaunchMissile()
	{
		// Cycles through the tubes: with three tubes, successive calls use tubes 0, 1, 2, 0, 1 and
		// so on.
		Transform tube = tubes[tubeIndex++ % tubes.Length];
		// With targets, aims at a random target's target point, moved up to MAX_OFFSET (5 units)
		// in any direction; with none, aims 1000 units straight ahead of the player.
		Vector3 target = targets.Any() ? targets.Random().targetPoint.position + Random.insideUnitSphere * MAX_OFFSET : player.targetPoint.position + player.transform.forward * 1000f;
		GameObject m = Instantiate(missile, tube.position, tube.rotation) as GameObject;
		m.GetComponent<Missile>().Launch(target, player.gameObject);
	}
}
