/*
 * Draws a health bar and icon that follow a building on screen, fading in as the player comes
 * near. While enabled it is registered with the HealthBarDrawer and subscribed to the
 * player-entered event, which supplies the player transform. Until that event fires, or once
 * health reaches zero, Draw draws nothing.
 */
using UnityEngine;

public class BuildingHealthBar : MonoBehaviour, HealthBarDrawer.IHealthBar {

	Camera cam;

	public HealthStatus status;
	public Texture2D icon;

	HealthBarDrawer _drawer;
	HealthBarDrawer drawer
	{
		get
		{
			// The lookup is lazy because OnEnable runs before Start and needs the drawer already.
			return _drawer ?? (_drawer = Hierarchy.GetComponentWithTag<HealthBarDrawer>());
		}
	}
	
	public Color foregroundColor = Color.blue;
	public Color backgroundColor = Color.black;

	const float FADE_BEGIN_DIST = 500f;
	const float FADE_END_DIST = 400f;
	Transform trans;
	Transform playerTrans;

	void Start()
	{
		cam = Camera.main;
		trans = transform;
	}

	void OnEnable()
	{
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEntered);
		drawer.Register(this);
	}

	void OnDisable()
	{
		drawer.Unregister(this);
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEntered);
	}

	void OnPlayerEntered(RobotHandle robot, BundleLoader.BundleHandle bundle)
	{
		playerTrans = robot.gameObject.transform;
	}

	public void Draw()
	{
		if (playerTrans == null || status.health <= 0)
		{
			return;
		}

		Vector3 p = trans.position;
		float pDist = Vector3.Distance(p, playerTrans.position);
		// The begin distance is larger than the end distance, so alpha rises as the player nears.
		// At 450 units alpha is 0.5, at 500 or more it is 0, and at 400 or less it is 1.
		float alpha = Mathf.InverseLerp(FADE_BEGIN_DIST, FADE_END_DIST, pDist);

		Color originalColor = GUI.color;
		// Multiplies by the current GUI alpha so the drawer's own fade still applies.
		GUI.color = new Color(1, 1, 1, alpha * GUI.color.a);

		Vector3 sP = cam.WorldToScreenPoint(p);
		
		// A negative z means the building is behind the camera. The colour is restored first so
		// later GUI is not tinted.
		if (sP.z < 0)
		{
			GUI.color = originalColor;
			return;
		}
		
		Vector2 adjustedP = new Vector2(sP.x, Screen.height - sP.y);
		// The layout's BUILDING_HEALTH group is centred on the building's screen point. The bar
		// and the icon keep their offsets from that group's centre.
		Vector2 offset = Math.Center(Master2D.Rectangle("BUILDING_HEALTH")) - Math.Center(Master2D.Rectangle("BUILDING_HEALTHBAR"));
		GUIUtils.DrawProgressBar(Math.SetCenter(Master2D.Rectangle("BUILDING_HEALTHBAR"), adjustedP + offset), status.health/HealthStatus.MAX_HEALTH, foregroundColor, backgroundColor, GUIUtils.Direction.Vertical);

		Vector2 offset2 = Math.Center(Master2D.Rectangle("BUILDING_HEALTH")) - Math.Center(Master2D.Rectangle("BUILDING_HEALTH_ICON"));
		GUI.DrawTexture(Math.SetCenter(Master2D.Rectangle("BUILDING_HEALTH_ICON"), adjustedP + offset2), icon);

		GUI.color = originalColor;
	}
}
