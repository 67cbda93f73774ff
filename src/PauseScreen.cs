/*
 * A pause overlay driven by P or Escape. Pausing asks the HUD to switch mode, freezes time through
 * a zero time modifier and fades in a full-screen menu; unpausing releases both and fades the menu
 * out. The fade coroutines own the show alpha and the isActive flag. OnGUI draws only the
 * background until show reaches 1, then adds the title, control help, continue and scene-switch
 * buttons, and external link buttons. The component registers with the input MouseLock while
 * enabled, and listens for the player entering the scene to choose which scene the switch button
 * loads.
 */
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

/// <summary>
/// Implements MouseLock.MouseElement so the input lock tracks this screen while it is enabled.
/// </summary>
public class PauseScreen : MonoBehaviour, MouseLock.MouseElement
{
    /// <summary>
    /// True from the start of a fade-in until a fade-out finishes; OnGUI draws nothing while it is
    /// false.
    /// </summary>
    public bool isActive { get; private set; }
    /// <summary>
    /// Overlay opacity in 0..1, animated by FadeIn and FadeOut.
    /// </summary>
    private float         show;

    private bool          paused;

    public Texture2D bg;
    public Texture2D buttonW;
    public Texture2D buttonS;
    public Texture2D buttonA;
    public Texture2D buttonD;

    public Texture2D button1;
    public Texture2D button2;
    public Texture2D button3;

    public Texture2D mouse;

    public Texture2D plus;

    public Texture2D exclamationIcon;

    GameHUDAlphaManager alphaManager;

    public GUIStyleAsset titleStyle;
    public GUIStyleAsset smallTitleStyle;
    public GUIStyleAsset buttonStyle;
    public GUIStyleAsset linkButtonStyle;
    public GUIStyleAsset textStyle;
    public GUIStyleAsset linkBandStyle;
    public GUIStyleAsset popupBackground;
    public GUIStyleAsset popupText;

    public AudioAsset clickSound;
    public AudioAsset hoverSound;

    private GraphicsQuality quality;

    /// <summary>
    /// Set once the player-entered-scene event fires; it makes the scene-switch button target the
    /// simulator rather than the Shatterdome.
    /// </summary>
    private bool entered;

    public enum GraphicsQuality
    {
        good,
        fast
    }

    private void OnEnable()
    {
        // OnDisable undoes both the registration and the event subscription, so each enable is
        // matched by one disable.
        Hierarchy.GetComponentWithTag<MouseLock>("Input").RegisterElement(this);
        GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
    }

    private void OnDisable()
    {
        Hierarchy.GetComponentWithTag<MouseLock>("Input").UnRegisterElement(this);
        GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
    }

    private void OnPlayerEnteredScene()
    {
        entered = true;
    }

    void Update()
    {
        // Either key toggles, so pressing either one while paused resumes the game.
        if (Input.GetKeyUp(KeyCode.P) || Input.GetKeyUp(KeyCode.Escape))
        {
            TogglePause();
        }
    }

    public void SetPause(bool to)
    {
        this.paused = to;
        HandlePause(this.paused);
    }

    public void TogglePause()
    {
        this.paused = !this.paused;
        HandlePause(this.paused);
    }

    /// <summary>
    /// Pause and unpause look up the HUD the same way: the game HUD tagged HUD first, otherwise the
    /// simulator HUD. If neither exists, only time and the fade are handled.
    /// </summary>
    private void HandlePause(bool to)
    {
        if (to)
        {
            HudAlphaManager hud = Hierarchy.GetComponentWithTag<GameHUDAlphaManager>("HUD");
            if (hud == null)
                hud = Hierarchy.GetComponentWithTag<SimulatorHUDAlphaManager>("SimulatorHUD");
            if (hud != null)
                hud.RequestMode(this, HudAlphaManager.Mode.OnlyAV);
            // Registered under this component, the same key that RemoveTimeModifier uses when
            // unpausing.
            TimeManager.AddTimeModifier(this, 0f);

            // Stopping the opposite fade first keeps two coroutines from writing show at once. The
            // new fade starts from whatever value show currently has, so reversing mid-fade is
            // smooth. The strings must match the coroutine method names.
            StopCoroutine("FadeOut");
            StartCoroutine("FadeIn");
        }
        else
        {
            HudAlphaManager hud = Hierarchy.GetComponentWithTag<GameHUDAlphaManager>("HUD");
            if (hud == null)
                hud = Hierarchy.GetComponentWithTag<SimulatorHUDAlphaManager>("SimulatorHUD");
            if (hud != null)
                hud.ReleaseMode(this);
            TimeManager.RemoveTimeModifier(this);

            StopCoroutine("FadeIn");
            StartCoroutine("FadeOut");
        }
    }

    void OnGUI()
    {
        if (!this.isActive) return;

        // A low depth places this GUI above other OnGUI drawers that have higher depth values.
        GUI.depth = -901;

        // Background alpha follows show, so the background fades while the controls stay hidden.
        GUI.color = new Color(1,1,1,this.show);
        GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), this.bg);
        GUI.color = Color.white;

        // Controls appear only once the menu is fully faded in, so buttons cannot be clicked
        // mid-fade.
        if (this.show >= 1)
        {
            GUI.Label(Master2D.Rectangle("PAUSE_TITLE"), Localization.Translate("pause_menu_title").ToStickyUpper(), this.titleStyle.guiStyle);

            GUI.Label(Master2D.Rectangle("MOVEMENT_TITLE"), Localization.Translate("pause_menu_movement_title").ToStickyUpper(), this.smallTitleStyle.guiStyle);
            GUI.Label(Master2D.Rectangle("MOVES_TITLE"), Localization.Translate("pause_menu_moves_title").ToStickyUpper(), this.smallTitleStyle.guiStyle);

            if (GUI.Button(Master2D.Rectangle("PAUSE_CONTINUE_BUTTON"), Localization.Translate("continue_button").ToStickyUpper(), this.buttonStyle.guiStyle))
            {
                AudioPlayer.Blast(this.clickSound);
                this.SetPause(false);
            }

            // Before the player has entered the scene this loads Shatterdome; afterwards it loads
            // MysticalSpace, with a matching label.
            if (GUI.Button(Master2D.Rectangle("PAUSE_SIMULATION_BUTTON"), this.entered ? Localization.Translate("to_simulator_button").ToStickyUpper() : Localization.Translate("to_shatterdome_button").ToStickyUpper(), this.buttonStyle.guiStyle))
            {
                AudioPlayer.Blast(this.clickSound);
                // Unpausing first releases the HUD mode and the time modifier before the reload.
                this.SetPause(false);
                Hierarchy.GetComponentWithTag<LevelReloader>("LevelReloader").Reload(this.entered ? "MysticalSpace" : "Shatterdome");
            }

            GUI.DrawTexture(Master2D.Rectangle("MOVES_W_LEFT"), this.buttonW);
            GUI.DrawTexture(Master2D.Rectangle("MOVES_W_RIGHT"), this.buttonW);
            GUI.DrawTexture(Master2D.Rectangle("MOVES_PLUS"), this.plus);
            GUI.DrawTexture(Master2D.Rectangle("MOVEMENT_W"), this.buttonW);
            GUI.DrawTexture(Master2D.Rectangle("MOVEMENT_S"), this.buttonS);
            GUI.DrawTexture(Master2D.Rectangle("MOVEMENT_A"), this.buttonA);
            GUI.DrawTexture(Master2D.Rectangle("MOVEMENT_D"), this.buttonD);
            GUI.DrawTexture(Master2D.Rectangle("MOVES_1_BUTTON"), this.button1);
            GUI.DrawTexture(Master2D.Rectangle("MOVES_2_BUTTON"), this.button2);
            GUI.DrawTexture(Master2D.Rectangle("MOVES_3_BUTTON"), this.button3);
            GUI.DrawTexture(Master2D.Rectangle("MOVES_MOUSE_CHARGE"), this.mouse);
            GUI.DrawTexture(Master2D.Rectangle("MOVES_MOUSE_STANDARD"), this.mouse);

            GUI.Label(Master2D.Rectangle("MOVES_HOLD"), Localization.Translate("hold_key").ToStickyUpper(), this.textStyle.guiStyle);
            GUI.Label(Master2D.Rectangle("MOVES_CHARGE_ATTACK"), Localization.Translate("help_charge_attack").ToStickyUpper(), this.textStyle.guiStyle);
            GUI.Label(Master2D.Rectangle("MOVES_JUMP_ATTACK"), Localization.Translate("help_jump_attack").ToStickyUpper(), this.textStyle.guiStyle);
            GUI.Label(Master2D.Rectangle("MOVES_POWER_MOVES"), Localization.Translate("help_power_moves").ToStickyUpper(), this.textStyle.guiStyle);
            GUI.Label(Master2D.Rectangle("MOVES_STANDARD_ATTACK"), Localization.Translate("help_standard_attack").ToStickyUpper(), this.textStyle.guiStyle);
            GUI.Label(Master2D.Rectangle("MOVEMENT_WALK"), Localization.Translate("help_walk").ToStickyUpper(), this.textStyle.guiStyle);
            GUI.Label(Master2D.Rectangle("MOVEMENT_SIDESTEP_A"), Localization.Translate("help_left").ToStickyUpper(), this.textStyle.guiStyle);
            GUI.Label(Master2D.Rectangle("MOVEMENT_SIDESTEP_D"), Localization.Translate("help_right").ToStickyUpper(), this.textStyle.guiStyle);
            GUI.Label(Master2D.Rectangle("MOVEMENT_BLOCK"), Localization.Translate("help_block").ToStickyUpper(), this.textStyle.guiStyle);

            GUI.Label(Master2D.Rectangle("PAUSE_LINK_BAND"), string.Empty, this.linkBandStyle.guiStyle);
            GUI.Label(Master2D.Rectangle("PAUSE_LINK_HELP"), Localization.Translate("link_help").ToStickyUpper(), this.textStyle.guiStyle);

            // Logos come from localized images, so each language can supply its own.
            GUI.DrawTexture(Master2D.Rectangle("PAUSE_LINK_GAME_LOGO"), Localization.GetImage("game", "game_logo_pausescreen"));
            GUI.DrawTexture(Master2D.Rectangle("PAUSE_LINK_MOBILE_LOGO"), Localization.GetImage("game", "mobile_logo_pausescreen"));
            GUI.DrawTexture(Master2D.Rectangle("PAUSE_LINK_TALVAVAN"), Localization.GetImage("game", "talvavan_logo"));

            string mobileUrl  = Localization.TranslateSheet("Links", "mobile_url");
            string videogameUrl = Localization.TranslateSheet("Links", "videogame_url");

            // An empty link text shows a 'coming soon' button whose click result is ignored.
            if (mobileUrl != string.Empty)
            {
                if (GUI.Button(Master2D.Rectangle("PAUSE_LINK_MOBILE_VISIT"), Localization.Translate("pause_visit_button").ToStickyUpper(), this.linkButtonStyle.guiStyle))
                {
                    ConfirmationPopup.ShowURLPopup(exclamationIcon, mobileUrl, "external_link_query_mobilegame", clickSound);
                }
            }
            else
            {
                GUI.Button(Master2D.Rectangle("PAUSE_LINK_MOBILE_VISIT"), Localization.Translate("coming_soon").ToStickyUpper(), this.linkButtonStyle.guiStyle);
            }

            if (videogameUrl != string.Empty)
            {
                if (GUI.Button(Master2D.Rectangle("PAUSE_LINK_GAME_VISIT"), Localization.Translate("pause_visit_button").ToStickyUpper(), this.linkButtonStyle.guiStyle))
                {
                    ConfirmationPopup.ShowURLPopup(exclamationIcon, videogameUrl, "external_link_query_videogame", clickSound);
                }
            }
            else
            {
                GUI.Button(Master2D.Rectangle("PAUSE_LINK_GAME_VISIT"), Localization.Translate("coming_soon").ToStickyUpper(), this.linkButtonStyle.guiStyle);
            }

            // This link has no empty check, so its button is always active. The popup drawn after
            // these buttons sits inside the fully-shown block, so it only appears while the menu
            // is fully visible.
            if (GUI.Button(Master2D.Rectangle("PAUSE_LINK_TALVAVAN_VISIT"), Localization.Translate("pause_visit_button").ToStickyUpper(), this.linkButtonStyle.guiStyle))
            {
                ConfirmationPopup.ShowURLPopup(exclamationIcon, Localization.TranslateSheet("Links", "talvavan_url"), "external_link_query_talvavan", clickSound);
            }

            // show the URL popup if necessary
            ConfirmationPopup.Draw();
        }
    }

    /// <summary>
    /// Sets isActive immediately so the background starts drawing, then eases show from its current
    /// value to 1 over 0.4 seconds.
    /// </summary>
    private IEnumerator FadeIn()
    {
        this.isActive = true;
        var from = this.show;
        var to = 1f;
        var t = new Timer(0.4f, true);
        while (t)
        {
            this.show = Mathf.Lerp(from, to, t.progress);
            yield return null;
        }
        // Snaps to the exact target once the timer ends, since the last lerp step may stop short
        // of it.
        this.show = to;
    }

    private IEnumerator FadeOut()
    {
        var t = new Timer(0.4f, true);
        var from = this.show;
        var to = 0f;
        while (t)
        {
            this.show = Mathf.Lerp(from, to, t.progress);
            yield return null;
        }

        this.show = to;
        // Clearing isActive only after the fade lets OnGUI keep drawing the fading background.
        this.isActive = false;
    }
}
