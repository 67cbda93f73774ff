using UnityEngine;

/// <summary>
/// Switches the simulator HUD to notifiers-only while a ray from the screen centre hits this
/// object's collider within 200 units. It releases the request when the ray stops hitting. Only
/// changes in the hit state are acted on, so requests and releases alternate.
/// </summary>
public class HideGUI : MonoBehaviour {
	
	const float SELECTION_RANGE = 200;
	
	Camera targetCamera;
	bool hovering;
	
	void OnCameraLoaded(CameraControl camctrl)
	{
		targetCamera = camctrl.mainCamera;
	}

	void OnEnable()
	{
		GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
	}
	
	void OnDisable()
	{
		GameEvents.onCameraLoaded.Unsubscribe(OnCameraLoaded);
	}
	
	void OnHover()
	{
		Hierarchy.GetComponentWithTag<HudAlphaManager>("SimulatorHUD").RequestMode(this, HudAlphaManager.Mode.OnlyNotifiers);
	}
	
	void OnNoHover()
	{
		Hierarchy.GetComponentWithTag<HudAlphaManager>("SimulatorHUD").ReleaseMode(this);
	}
	
	void Update()
	{
		// Does nothing until onCameraLoaded has supplied a camera.
		if (targetCamera != null)
		{
			Ray ray = targetCamera.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2, 1));
			
			RaycastHit info;
			bool result = collider.Raycast(ray, out info, SELECTION_RANGE);
			
			if (result != hovering)
			{
				hovering = result;
				if (hovering)
				{
					OnHover();
				}
				else
				{
					OnNoHover();
				}
			}
		}
	}
}
