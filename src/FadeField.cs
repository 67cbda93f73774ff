/*
 * Fades this object's material alpha as the camera nears the plane through the object along its
 * forward axis, only within 160 units of the object. Elsewhere the base color is restored. Nothing
 * updates until onCameraLoaded supplies the camera.
 */
using UnityEngine;

public class FadeField : MonoBehaviour {
	public const float minRange = 100f;
	Camera cam;
	Plane plane;
	Color baseColor;
	Material mattie;
	Vector2 baseScale, targetScale;
	bool run;

	// Use this for initialization
	void Start () {
		mattie = renderer.material;
		plane = new Plane(transform.forward, transform.position);
		baseColor = mattie.color;
		run = false;
	}

	void OnEnable () {
		GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
	}

	void OnDisable () {
		GameEvents.onCameraLoaded.Unsubscribe(OnCameraLoaded);
	}

	void OnCameraLoaded (CameraControl c) {
		cam = c.mainCamera;
		run = true;
	}

	void Update () {
		if (!run) return;
        	float distToHorizon = Mathf.Abs(plane.GetDistanceToPoint(cam.transform.position));
        	if (distToHorizon < minRange) {
        		if ((cam.transform.position - transform.position).sqrMagnitude < 160*160) {
	        		Color col = mattie.color;
	        		// Alpha scales linearly with distance to the plane: 50 units away gives half
	        		// the base alpha, and 0 gives fully transparent.
	        		col.a = Mathf.Lerp(0f, baseColor.a, distToHorizon / minRange);
	        		mattie.color = col;
	        	}
	        	else {
					mattie.color = baseColor;
	        	}
	    }
	    else {
	    	mattie.color = baseColor;
	    }
	}

}
