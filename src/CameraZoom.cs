/*
 * Drives the camera from a single 0–1 zoom value. While zoom is allowed, the mouse wheel and the
 * plus/minus or Z/X keys change that value each frame. DoApply maps it onto local z position,
 * field of view and glow intensity, as offsets from the values captured in Start. MinZoom and
 * MaxZoom jump to either end and remember the previous value for RestoreZoom.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour
{
	public float minZoom = -1.0f;
	public float maxZoom = 2.5f;
	public float minFOV = -20.0f;
	public float maxFOV = 0.0f;
	public float minGlow = -0.2f;
	public float maxGlow = 0.0f;
	
	public float defaultZoom = 0.65f;
	
	public float zoom { get; set; }
	
	private bool _allowZoom = true;
	public bool allowZoom
	{
		get { return _allowZoom; }
		private set { _allowZoom = value; }
	}

	float startZoom;
	float startFOV;
	float startGlow;
	
	private Transform _trans;
	private Transform trans
	{
		get
		{
			if (_trans == null)
				_trans = transform;
			return _trans;
		}
	}
	
	private Camera _cam;
	private Camera cam
	{
		get
		{
			if (_cam == null)
				_cam = camera;
			return _cam;
		}
	}
	
	private GlowEffect _ge;
	private GlowEffect ge
	{
		get
		{
			if (_ge == null)
				_ge = camera.GetComponent<GlowEffect>();
			return _ge;
		}
	}
	
	private void Start()
	{
		zoom = defaultZoom;
		startZoom = trans.localPosition.z;
		startFOV = cam.fieldOfView;
		startGlow = ge.glowIntensity;
	}
	
	private void Update ()
	{
		if (allowZoom)
		{
			var inZ = Input.GetAxisRaw("Mouse ScrollWheel");
			
			// Only one key counts per frame, in this priority order. Each adds 0.05 per frame
			// regardless of frame time.
			if (Input.GetKey(KeyCode.Plus) || Input.GetKey(KeyCode.KeypadPlus))
				inZ += 0.05f;
			else if (Input.GetKey(KeyCode.Minus) || Input.GetKey(KeyCode.KeypadMinus))
				inZ += -0.05f;
			else if (Input.GetKey(KeyCode.Z)) 
				inZ += 0.05f;
			else if (Input.GetKey(KeyCode.X))
				inZ += -0.05f;
			zoom = Mathf.Clamp01(zoom + inZ);

			DoApply();
		}
	}

	public void DoApply()
	{
		// Apply position change
		var tempPos = trans.localPosition;
		// With startZoom 10 and the default limits, zoom 0 puts z at 9 and zoom 1 puts it at 12.5.
		tempPos.z = Mathf.Lerp(startZoom + minZoom, startZoom + maxZoom, zoom);
		trans.localPosition = tempPos;
		
		cam.fieldOfView = Mathf.Lerp(startFOV + minFOV, startFOV + maxFOV, zoom);
		ge.glowIntensity = Mathf.Lerp(startGlow + minGlow, startGlow + maxGlow, zoom);
	}
	
	public void DisallowZoom()
	{
		allowZoom = false;
	}
	
	public void AllowZoom()
	{
		allowZoom = true;
	}

	float prevZ;
	public void MinZoom()
	{
		prevZ = zoom;
		zoom = 0.0f;
		DoApply();
	}

	public void MaxZoom()
	{
		prevZ = zoom;
		zoom = 1.0f;
		DoApply();
	}
	
	public void RestoreZoom()
	{
		// The value is set without calling DoApply, so the camera only moves back on the next
		// Update, and only while zoom is allowed.
		zoom = prevZ;
	}
}
