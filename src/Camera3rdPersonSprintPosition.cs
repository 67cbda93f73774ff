/*
 * Widens the third-person camera as the player sprints. It records the camera's resting range, FOV
 * and focus offsets once, on Awake. Each frame it then maps the player's sprint magnitude to a 0–1
 * fraction between startThreshold and endThreshold. It blends the cached values toward the
 * configured sprint targets by that fraction. The component starts disabled and is only switched
 * on when the mission-begin event fires.
 */
using UnityEngine;

public class Camera3rdPersonSprintPosition : MonoBehaviour
{	
	private A_Movement _playerMovement;
	private A_Movement playerMovement
	{
		get
		{
			if (_playerMovement == null)
				_playerMovement = Hierarchy.GetComponentWithTag<A_Movement>("Player");
			return _playerMovement;
		}
	}
	
	public Camera3rdPersonRestricted camera3rdPersonRestricted;
	public Vector3 offsetVector;
	public float focusOffsetLow = 70.0f;
	public float focusOffsetHigh = 75.0f;
	public float fov = 70.0f;
	public float startThreshold;
	public float endThreshold = 1.0f;
	public float turnSensitivity = 0.5f;
	private Vector3 cachedFarRange;
	private float cachedFov;
	private float cachedFocusLow;
	private float cachedFocusHigh;
	
	protected void Awake()
	{
		CacheCameraSettings();
		enabled = false;
		GameEvents.onBeginMission.Subscribe(t => enabled = true);
	}
	
	private void CacheCameraSettings()
	{
		// These baselines must be read before Update first writes the camera, or sprint-boosted
		// values would become the new resting values.
		cachedFarRange = camera3rdPersonRestricted.range;
		cachedFov = camera3rdPersonRestricted.fov;
		cachedFocusLow = camera3rdPersonRestricted.focusOffsetLow;
		cachedFocusHigh = camera3rdPersonRestricted.focusOffsetHigh;
	}
	
	protected void Update()
	{
		float sprintMag = playerMovement.sprintMagnitude;
		float boost = endThreshold - startThreshold;
		// With startThreshold 0 and endThreshold 1, a sprint magnitude of 0.25 gives boostFrac
		// 0.25. Magnitudes outside the thresholds clamp to 0 or 1.
		float boostFrac = Mathf.Clamp01((sprintMag - startThreshold) / boost);
		
		// Change camera far range, aiming focus, and FOV.
		camera3rdPersonRestricted.range = Vector3.Lerp(cachedFarRange, cachedFarRange + offsetVector, boostFrac);
		camera3rdPersonRestricted.focusOffsetHigh = Mathf.Lerp(cachedFocusHigh, focusOffsetHigh, boostFrac);
		camera3rdPersonRestricted.focusOffsetLow = Mathf.Lerp(cachedFocusLow, focusOffsetLow, boostFrac);
		
		// Change FOV
		float efficientFrac = EasingFunction.easeInOut.Ease(boostFrac);
		camera3rdPersonRestricted.fov = Mathf.Lerp(cachedFov, fov, efficientFrac);
	}

	
}
