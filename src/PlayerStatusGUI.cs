/*
 * Draws the energy label and bar and the score label and value, faded by the alpha set through
 * IFadable. Styles come from inspector-named entries looked up in Start. The HealthStatus is taken
 * from the player robot whenever the player-entered event fires, and the handler is subscribed
 * only while the component is enabled.
 */
using UnityEngine;

public class PlayerStatusGUI : MonoBehaviour, IFadable {
	public Scoring scoring;
	public string labelStyleName;
	public string scoreStyleName;
	private GUIStyleAsset labelStyle;
	private GUIStyleAsset scoreStyle;
    private HealthStatus player;
    private float _alpha;
    public Color progressForeground = Color.white;
    public Color progressBackground = Color.gray;

    public float alpha {
        get { return _alpha; }
        set { _alpha = value; }
    }

	private void Start() {
		GUIStyleList lookupStyleList = Hierarchy.GetComponentWithTag <GUIStyleList>();
		labelStyle = lookupStyleList.lookup[labelStyleName];
		scoreStyle = lookupStyleList.lookup[scoreStyleName];
	}

    private void OnEnable() {
        GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEntered);
    }

    private void OnDisable() {
        GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEntered);
    }

    private void OnPlayerEntered(RobotHandle robot, BundleLoader.BundleHandle bundle) {
        player = robot.gameObject.GetComponentInChildren <HealthStatus>();
    }


	private void OnGUI() {
        if (alpha == 0) return;

        GUI.color = new Color(1f, 1f, 1f, alpha);

        TextUtils.Label(Master2D.Rectangle("STATUS_ENERGY_LABEL"), Localization.Translate("energy"), labelStyle.guiStyle);
        // Before any player has entered the bar shows full; afterwards it fills to health /
        // MAX_HEALTH.
        GUIUtils.DrawProgressBar(Master2D.Rectangle("STATUS_ENERGY_BAR"), player == null ? 1f : player.health / HealthStatus.MAX_HEALTH, progressForeground, progressBackground, GUIUtils.Direction.Horizontal);
	    TextUtils.Label(Master2D.Rectangle("STATUS_SCORE_LABEL"), Localization.Translate("score"), labelStyle.guiStyle);
        TextUtils.Label(Master2D.Rectangle("STATUS_SCORE_VALUE"), scoring.score.ToString(), scoreStyle.guiStyle);

        // Editor-only frame rate at the bottom-left, from the last frame time: 0.02 s shows 50.
        if (Application.isEditor) {
			GUI.Label(new Rect(0, Screen.height - 20, 200, 20), (1 / Time.deltaTime).ToString("F0"));
		}
	}
}
