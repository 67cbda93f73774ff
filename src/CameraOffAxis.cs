/*
 * Shifts the view of a main camera, and of an optional second camera, off-centre by building an
 * asymmetric projection whose left edge is pushed outward by leftFactor. The factor takes one of
 * two configured values depending on whether the screen is wider than 1400 pixels. It is reapplied
 * on resolution changes and toggled to zero and back by the GUI toggle event. It can also be
 * animated from centred to its final value.
 */
using UnityEngine;
using System.Collections;

public class CameraOffAxis : MonoBehaviour
{
	public Camera mainCam;
	public Camera lineCam;
	public float leftFactor;
	public float fullLeftFactor;
	private float initFov;
	private float initLeftFactor;
	private CustomizerEvents events;
	
	private void Awake()
	{
		initFov = mainCam.fieldOfView;
		initLeftFactor = leftFactor;
	}

	private void OnEnable()
	{
		Master2D.SubscribeToResolutionUpdates(this);
		
		if (events == null)
			events = Hierarchy.GetComponentWithTag<CustomizerEvents>();
		events.toggleGUI.Subscribe(OnToggleGUI);
		
		OnResolutionChanged();
	}
	
	private void OnDisable()
	{
		Master2D.UnsubscribeFromResolutionUpdates(this);
	}
	
	public void OnResolutionChanged()
	{
		// A zero leftFactor means the view is centred, so resolution changes leave it centred.
		if (leftFactor != 0.0f)
		{
			if (Screen.width > 1400f)
				leftFactor = fullLeftFactor;
			else
				leftFactor = initLeftFactor;
			
			SetCameraOffAxis(mainCam, leftFactor);
			if (lineCam != null)
				SetCameraOffAxis(lineCam, leftFactor);
		}
	}
	
	public void CenterCamera()
	{
		SetCameraOffAxis(mainCam, 0.0f);
		if (lineCam != null)
			SetCameraOffAxis(lineCam, 0.0f);
	}
	
	private void SetCameraOffAxis(Camera cam, float leftFactor)
	{
		cam.fieldOfView = initFov * (1.0f - leftFactor);
		
		var radFov = (cam.fieldOfView / 180.0f) * Mathf.PI;
		var aspect = cam.aspect;
		
		var y = cam.nearClipPlane * Mathf.Tan(radFov * 0.5f);
		var bottom = -y;
		var left = -aspect * y;
		var right = aspect * y;
		
		// With initFov 60 and leftFactor 0.25, the FOV shrinks to 45. The left edge then moves out
		// by a third of the frustum width, and top and bottom are divided by 0.75.
		left -= (right - left) * (leftFactor / (1.0f - leftFactor));
		
		var t = Math.PerspectiveOffCenter(left, right, bottom / (1.0f - leftFactor), y / (1.0f - leftFactor), cam.nearClipPlane, cam.farClipPlane);
		cam.projectionMatrix = t;
	}
	
	private void OnToggleGUI()
	{
		// Light camera pan
		if (leftFactor == 0.0f)
		{
			leftFactor = float.MaxValue;	// Non-zero to trigger OnResolutionChanged.
			OnResolutionChanged();
		}
		else
		{
			leftFactor = 0.0f;
			SetCameraOffAxis(mainCam, 0.0f);
			if (lineCam != null)
				SetCameraOffAxis(lineCam, 0.0f);
		}
	}
	
	public Coroutine AnimateOffAxis(float duration)
	{
		StopCoroutine("DoAnimateOffAxis");
		return StartCoroutine("DoAnimateOffAxis", duration);
	}
	
	private IEnumerator DoAnimateOffAxis(float duration)
	{
		var finalFact = Screen.width > 1400 ? fullLeftFactor : initLeftFactor;
		var t = new Timer(duration);
		while (t)
		{
			// Eases from centred toward the final factor. The calls after the loop land exactly on
			// it.
			var f = Mathf.Lerp(0.0f, finalFact, EasingFunction.Create(EasingType.easeInOutMild).Ease(t.progress));
			SetCameraOffAxis(mainCam, f);
			if (lineCam != null)
				SetCameraOffAxis(lineCam, f);
			yield return null;
		}
		SetCameraOffAxis(mainCam, finalFact);
		if (lineCam != null)
			SetCameraOffAxis(lineCam, finalFact);
	}
}
