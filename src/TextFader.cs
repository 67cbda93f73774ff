/*
 * Switches every TextMesh material under this object to the given line shader and stores each base
 * color. Once the camera-loaded event supplies a camera, it fades their alpha by the camera's
 * distance from this object's plane.
 */
using UnityEngine;
using System.Collections.Generic;

public class TextFader : MonoBehaviour
{
	private List<Material> matties = new List<Material>();
	private Camera cam;
	private Dictionary<Material, Color> baseColor = new Dictionary<Material, Color>();
	private Plane plane;

	public Shader shader;

	bool run;

	public Texture2D line;

	void Start()
	{
		var allRenderers = new List<Renderer>(GetComponentsInChildren<Renderer>());

		foreach (var renderer in allRenderers)
		{
			if (renderer.GetComponent<TextMesh>())
			{
				matties.AddRange(renderer.materials);
			}
		}

		foreach (var matty in matties)
		{
			matty.shader =shader;
			matty.SetTexture("_LineTex", line);
			matty.SetFloat("_LineScale", 1.75f);
			baseColor.Add(matty, matty.color);
		}
		// The plane is fixed at Start, so moving the object later does not move it.
		plane = new Plane(transform.forward, transform.position);
		run = false;

	}

	void OnEnable()
	{
		GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
	}

	void OnDisable()
	{
		GameEvents.onCameraLoaded.Unsubscribe(OnCameraLoaded);
	}
	void OnCameraLoaded(CameraControl c)
	{
		cam = c.mainCamera;
		run = true;
	}

	void Update()
	{
		// Does nothing until OnCameraLoaded has set cam.
		if (!run)
			return;
		float dist = Mathf.Abs( plane.GetDistanceToPoint(cam.transform.position));
        foreach (var matty in matties)
        {
			if (dist < 100)
			{
				var col = matty.color;

				// Within 100 units, alpha rises linearly from 0 at the plane: at 25 units with
				// base alpha 0.8, alpha is 0.2.
				col.a = Mathf.Lerp(0, baseColor[matty].a, ( dist ) / 100);

				matty.color = col;

			}
			else
			{
				matty.color = baseColor[matty];
			}
        }
    }
}
