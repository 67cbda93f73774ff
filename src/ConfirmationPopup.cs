using UnityEngine;

/// <summary>
/// Static single popup. Show* sets the state and Draw must be called from some OnGUI each frame to
/// render it.
/// </summary>
public class ConfirmationPopup : MonoBehaviour {
	//An instance of a Popup should manage itself, only the statics themselves should "keep track".

	public static bool showingPopup { get; private set; }
	/// <summary>
	/// These statics persist across scenes until another Show* call replaces them.
	/// </summary>
	static Type type;
	static string textKey;
	static Texture2D popupIcon;
	static AudioAsset clickSound;
	static string confirmationURL;
 
 	//Styles and whatnot below -- Draw in OnGUI using these bad boys for a simple popup.
	static GUIStyle popupBackground {
        get {
            // Looked up on every access. It needs a GUIStyleList tagged "GUIStyleList" that holds
            // these keys, or the lookup throws.
            return Hierarchy.GetComponentWithTag<GUIStyleList>("GUIStyleList").lookup["DialogPopupStyle"].guiStyle;
        }
    }
	static GUIStyle popupText
    {
        get
        {
            return Hierarchy.GetComponentWithTag<GUIStyleList>("GUIStyleList").lookup["DialogTextStyle"].guiStyle;
        }
    }
    static GUIStyle linkButtonStyle
    {
        get
        {
            return Hierarchy.GetComponentWithTag<GUIStyleList>("GUIStyleList").lookup["DialogButtonStyle"].guiStyle;
        }
    }

	public enum Type {URL, Info}; //Keep adding modes of communication here.
	
    /// <summary>
    /// Shows a popup asking whether to open the given URL.
    /// </summary>
	public static void ShowURLPopup(Texture2D icon,  string url, string key, AudioAsset click){
		// The URL and every other field are overwritten, so a new call replaces any popup already
		// showing.
		type = Type.URL;
		textKey = key;
		confirmationURL = url;
		showingPopup = true;
		popupIcon = icon;
		clickSound = click;
	}

    /// <summary>
    /// Shows an info popup that closes once "OK" is clicked.
    /// </summary>
    public static void ShowInfoPopup(Texture2D icon, string key, AudioAsset click) {
		// confirmationURL keeps its previous value. It is unused in Info mode.
		type = Type.Info;
		textKey = key;
		showingPopup = true;
		popupIcon = icon;
		clickSound = click;
	}
	
    /// <summary>
    /// Static, because there should only ever be ONE popup per application.
    /// Call for popups to appear using the various "ShowXPopup" methods.
    /// </summary>
	public static void Draw(){
		// Draw is called from OnGUI, which runs several times per frame. Buttons respond only on
		// the matching event.
		if (showingPopup) {

			//Background, etcEtc for this silly popup.
			GUI.Label(Master2D.Rectangle("SIMULATOR_QUERY"), "", popupBackground);
			GUI.DrawTexture(Master2D.Rectangle("SIMULATOR_QUERY_ICON"), popupIcon, ScaleMode.ScaleToFit);
			GUI.Label(Master2D.Rectangle("SIMULATOR_QUERY_TEXT"), Localization.Translate(textKey).ToStickyUpper(), popupText);
		
            if (type == Type.URL)
            {
                if (GUI.Button(Master2D.Rectangle("SIMULATOR_QUERY_YES"), Localization.Translate("YES").ToStickyUpper(), linkButtonStyle))
                {
                    AudioPlayer.Blast(clickSound);
                    // The error is logged, but the open call and close still go ahead with an
                    // empty URL.
                    if (string.IsNullOrEmpty(confirmationURL))
                        Debug.LogError("Designer URL Not Found!");
                    Application.OpenURL(confirmationURL);
                    showingPopup = false;
                }

                if (GUI.Button(Master2D.Rectangle("SIMULATOR_QUERY_NO"), Localization.Translate("NO").ToStickyUpper(), linkButtonStyle))
                {
                    AudioPlayer.Blast(clickSound);
                    showingPopup = false;
                }
            }

            else if (type == Type.Info)
            {
                // The OK button reuses the YES rectangle.
                if (GUI.Button(Master2D.Rectangle("SIMULATOR_QUERY_YES"), Localization.Translate("OK").ToStickyUpper(), linkButtonStyle))
                {
                    AudioPlayer.Blast(clickSound);
                    showingPopup = false;
                }
            }
		}
	}
}
