/*
 * Draws a world-anchored health bar on the GUI and fades it in as the player gets close. Each
 * enabled bar registers with a shared HealthBarDrawer, which calls Draw from its own OnGUI. The
 * player's transform only arrives through the player-entered-scene event, so Draw does nothing
 * until that event has fired.
 */
using UnityEngine;
using System;

public class HealthBar : MonoBehaviour, HealthBarDrawer.IHealthBar
{
	private const float FADE_BEGIN_DIST = 150f;
	private const float FADE_END_DIST = 100f;

	public HealthStatus status;

	public Color foregroundColor = Color.red;
	public Color backgroundColor = Color.black;

	private HealthBarDrawer _drawer;

	Camera cam;
	Transform trans;
	Transform playerTrans;
	
	HealthBarDrawer drawer { get { return _drawer ?? (_drawer = Hierarchy.GetComponentWithTag<HealthBarDrawer>()); } }
	
	void Start()
	{
		cam = Camera.main;
		trans = transform;	
	}

	void OnEnable()
	{
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEntered);	

		if(drawer == null)
			enabled = false;
		else
			drawer.Register(this);
	}

	void OnPlayerEntered(RobotHandle robot, BundleLoader.BundleHandle bundle)
	{
		playerTrans = robot.gameObject.transform;
	}

	public void Draw()
	{
		Color c = GUI.color;

		if(playerTrans == null)
			return;

		Vector3 pos = trans.position;

		float dist = Vector3.Distance(pos, playerTrans.position);
		// InverseLerp from 150 down to 100 gives 0 at 150 or farther and 1 at 100 or nearer. At
		// 125 the bar gets half of the drawer's alpha, which is already in GUI.color.
		float fadeProgress = Mathf.InverseLerp(FADE_BEGIN_DIST, FADE_END_DIST, dist);

		GUI.color = new Color(1f, 1f, 1f, fadeProgress * GUI.color.a);

		Vector2 screenPos = cam.WorldToScreenPoint(pos);

		// Screen space has y pointing up and GUI space has y pointing down, so the y value is
		// flipped against Screen.height. The fill is health divided by MAX_HEALTH.
		GUIUtils.DrawProgressBar(Master2D.Rectangle("HEALTHBAR").SetCenter(new Vector2(screenPos.x, Screen.height - screenPos.y)), status.health / HealthStatus.MAX_HEALTH, foregroundColor, backgroundColor, GUIUtils.Direction.Horizontal);

		// Restoring GUI.color means the next bar starts from the drawer's alpha and not from this
		// bar's fade.
		GUI.color = c;
	}

	void OnDisable()
	{
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEntered);

		if(drawer != null)
			drawer.Unregister(this);
	}
}
