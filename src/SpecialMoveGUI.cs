/*
 * Draws one icon and key number per special move of the SpecialMoveManager, faded by alpha, with
 * cooldown shown through the material. The manager is looked up when the player enters the scene;
 * until then OnGUI draws nothing. On its first draw each move gets a faded copy of its icon,
 * cached in iconProperties. A rejected move makes its icon blink for one second and plays a sound.
 * Key 9 toggles drawing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpecialMoveGUI : MonoBehaviour, IFadable {
	public string titleStyleName;
	public string labelStyleName;
	public Material hudMaterial;
	public AudioAsset rejectedSound;

	private SpecialMoveManager manager;
    private Dictionary <SpecialMove, IconProperties> iconProperties;
    private Material clonedMaterial;
	private GUIStyleAsset labelStylez;
    private A_Movement _movementAction;
    private float _alpha;
    private float chargingAlpha;
    private bool draw = true;

    public Color readyColor = new Color(0.51f, 0.86f, 1f);
    public Color disabledColor = new Color(1f, 1f, 1f, 0.2f);

    private A_Movement movementAction {
	    get {
	        // Found on first use from the object tagged Player, then cached.
	        if (_movementAction == null) {
	            _movementAction = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren <A_Movement>();
	        }
	        return _movementAction;
	    }
    }

    public float alpha {
        get { return _alpha; }
        set { _alpha = value; }
    }

	private void Start() {
		GUIStyleList lookupStyleList = Hierarchy.GetComponentWithTag <GUIStyleList>();
		labelStylez = lookupStyleList.lookup[labelStyleName];
        iconProperties = new Dictionary <SpecialMove, IconProperties>();
        // Drawing sets textures and a float per move on this copy, leaving hudMaterial itself
        // unchanged.
        clonedMaterial = new Material(hudMaterial);
	}

    private void OnEnable() {
        GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
        GameEvents.onPlayerSpecialMoveStarted.Subscribe(OnPlayerSpecialMoveStarted);
        GameEvents.onPlayerSpecialMoveRejected.Subscribe(OnPlayerSpecialMoveRejected);
    }

    private void OnDisable() {
        GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
        GameEvents.onPlayerSpecialMoveStarted.Unsubscribe(OnPlayerSpecialMoveStarted);
        GameEvents.onPlayerSpecialMoveRejected.Unsubscribe(OnPlayerSpecialMoveRejected);
    }

    private void OnPlayerEnteredScene(RobotHandle roboHandle, BundleLoader.BundleHandle bunHandle) {
        manager = Hierarchy.GetComponentWithTag <SpecialMoveManager>();
    }

    private void OnPlayerSpecialMoveStarted(SpecialMove specialMove) {

    }

    private void OnPlayerSpecialMoveRejected(SpecialMove specialMove) {
        StartCoroutine(BlinkIcon(specialMove));
        AudioPlayer.Blast(rejectedSound);
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Alpha9)) {
            draw = !draw;
        }
    }

    private void OnGUI() {
        if (alpha == 0) return;
        
        if (manager == null || !draw) {
            return;
        }
	    
	    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
	    
        int index = 0;
	    // index starts at 1, so the layout tags and the numbers shown match keys 1 to 4.
	    foreach (SpecialMove move in manager.specialMoves) {
            DrawSpecialMove(move, ++index);
	    }
	}

    private void DrawSpecialMove(SpecialMove sm, int index) {
	    string moveTag = string.Format("SPECIALMOVE_{0}_", index);
	    // Only an exact cooldown of 0 counts as ready.
	    bool ready = sm.cooldown == 0f;
        
	    if (!iconProperties.ContainsKey(sm)) {
	        Texture2D fadedIcon = new Texture2D(sm.icon.width, sm.icon.height);
	        for (int y = 0; y < sm.icon.height; y++) {
	            for (int x = 0; x < sm.icon.width; x++) {
	                Color c = sm.icon.GetPixel(x, y);
                    // Only pixels more opaque than disabledColor are scaled. With its alpha 0.2:
                    // pixel alpha 1 becomes 0.2, 0.5 becomes 0.1, and 0.1 stays 0.1.
                    if (c.a > disabledColor.a) c.a = disabledColor.a * c.a;
	                fadedIcon.SetPixel(x, y, c);
	            }
	        }
            // Uploads the pixels set above; without it the faded icon would not show them.
            fadedIcon.Apply();
            
            IconProperties props = new IconProperties();
            props.transparentIcon = fadedIcon;
            iconProperties.Add(sm, props);
	    }
        
        clonedMaterial.SetTexture("_Background", iconProperties[sm].transparentIcon);
        clonedMaterial.SetTexture("_Foreground", sm.icon);
        // Example: cooldown 0.3 gives _AlphaCut 0.7, and a ready move gives 1.
        clonedMaterial.SetFloat("_AlphaCut", 1f - sm.cooldown);

        if (!movementAction.potentiallyBlocking) {
            // While charging, alpha pulses between 0.5 and 1. When movement is potentially
            // blocking, the field keeps the last value written by any move.
            chargingAlpha = ready ? 1f : Mathf.Sin(Time.time * 7.5f) / 4f + 0.75f;
        }

	    GUI.color = ready ? readyColor : Color.white;
        // Icon alpha is panel alpha × blink alpha × charging pulse.
        Color col = GUI.color; col.a = alpha * iconProperties[sm].alpha * chargingAlpha; GUI.color = col;
        GUIUtils.Draw(Master2D.Rectangle(moveTag + "ICON"), clonedMaterial);
	    
        // Number text is full white when ready, else disabledColor's tint, always at panel alpha.
        GUI.color = ready ? Color.white : disabledColor;
        col = GUI.color; col.a = alpha; GUI.color = col;
        TextUtils.Label(Master2D.Rectangle(moveTag + "NUMBER"), index.ToString(), labelStylez.guiStyle);
	}

    private IEnumerator BlinkIcon(SpecialMove specialMove) {
        Timer t = new Timer(1.0f);
        while (t) {
            // Alpha swings fully between 0 and 1 many times a second while the timer runs, then
            // goes back to 1.
            iconProperties[specialMove].alpha = (Mathf.Sin(Time.time*50f)+1f)/2f;
            yield return null;
        }
        iconProperties[specialMove].alpha = 1f;
    }

    /// <summary>
    /// Cached per move: the faded background icon and the blink alpha that BlinkIcon drives.
    /// </summary>
    private class IconProperties {
        public Texture transparentIcon;
        public float alpha = 1f;
    }
}
