/*
 * Base for a player special move whose charge rises from 0 to 1 and can be used when full. Start
 * finds the player, its animation and cameras, empties the charge and loads the recharge time from
 * settings. A manager then drives Recharge, AddBonusCharge and ResetCooldown, and subclasses
 * implement Activate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class SpecialMove : MonoBehaviour
{
	public string name;
	public bool freezeCharacters = true;
	public Texture2D icon;
	public Range range = new Range(2f, 50f);
	public float maxDotAngle = 0.2f;
	public float bonusPerHit = 0.1f;
	public int slotNumber = 1;

	protected float cooldownTime;
	protected Animation playerAnimation;
	protected LivingEntity player;
	protected CameraControl control;
	protected CameraScript animatedCam;
	protected CameraObstructionFader cameraObstructionFader;
	private float charge;

	private SimpleConfigReader configReader;

	public abstract LivingEntity primaryTarget { get; }

	/// <summary>
	/// Reaches 0 when charge is full, which is the only time a move may be activated.
	/// </summary>
	public float cooldown
	{
		get { return 1 - charge; }
	}

	public abstract Coroutine Activate(IEnumerable<Entity> targets);

	protected virtual void Start()
	{
		playerAnimation = Hierarchy.GetComponentInParents<Animation>(transform);
		player = Hierarchy.GetComponentInParents<LivingEntity>(transform);
		control = Hierarchy.GetComponentWithTag<CameraControl>();

		if (player != null)
		{
			animatedCam = player.GetComponentInChildren<CameraScript>();
		}

		ResetCooldown();

		StartCoroutine("LoadConfig");
	}

	private void OnEnable()
	{
		GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
	}

	private void OnDisable()
	{
		GameEvents.onCameraLoaded.Unsubscribe(OnCameraLoaded);
	}

	private void OnCameraLoaded(CameraControl cameraControl)
	{
		// Unsubscribes after the first camera load, so later loads keep the first fader.
		cameraObstructionFader = cameraControl.GetComponentInChildren<CameraObstructionFader>();
		GameEvents.onCameraLoaded.Unsubscribe(OnCameraLoaded);
	}

	public void AddBonusCharge(float chargeMultiplier)
	{
		charge += bonusPerHit * chargeMultiplier;
		charge = Mathf.Clamp(charge, 0, 1);
	}

	public void Recharge(float chargeMultiplier)
	{
		// Fills over cooldownTime seconds: with 10, each second adds 0.1. While cooldownTime is
		// still 0, a positive deltaTime divides to infinity and the clamp fills the charge at
		// once.
		charge += Time.deltaTime / cooldownTime;
		charge = Mathf.Clamp(charge, 0, 1);
	}

	public void ResetCooldown()
	{
		charge = 0;
	}

	public void InstantRecharge()
	{
		charge = 1;
	}

	private IEnumerator LoadConfig()
	{
		string configKey = "special_" + name + "_cooldown";

		configReader = new SimpleConfigReader("settings.json.txt");
		yield return configReader.WaitForData(WhileWaitingForConfig);

		// 0f is passed as the fallback value for the recharge time.
		cooldownTime = configReader.data.Read(configKey, 0f);
	}

	private void WhileWaitingForConfig()
	{
		charge = 0f;
	}
}
