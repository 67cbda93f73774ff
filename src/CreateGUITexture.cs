/*
 * Renders a floating info panel into an offscreen RenderTexture sized to the background. Start
 * builds a material from the inline shader and fetches two text styles. Then each repaint event
 * draws the background, any localized titles and texts whose keys are set, and any assigned icons.
 * The render target is restored to the screen afterwards.
 */
using UnityEngine;


public class CreateGUITexture : MonoBehaviour 
{
	RenderTexture _targetTexture;
	public RenderTexture targetTexture {
		get {
			// The texture is created on first access, so its size is fixed by the background at
			// that moment.
			if(_targetTexture == null) {
				// We cannot use antiAliasing because it is not supported on a backbuffer
				_targetTexture = new RenderTexture(background.width, background.height, 0, RenderTextureFormat.ARGB32);
				_targetTexture.useMipMap = false;
			}
			return _targetTexture;
		}
	}

	public Texture2D background;
	public Texture2D icon1
	{
		get;
		set;
	}
	public Texture2D icon2
	{
		get;
		set;
	}
	public Texture2D icon3
	{
		get;
		set;
	}

	public string title1Key
	{
		get;
		set;
	}
	public string title2Key
	{
		get;
		set;
	}

	public string text1Key
	{
		get;
		set;
	}
	public string text2Key
	{
		get;
		set;
	}

	Material backgroundMaterial;

	void Start() { 
		// Creates the material from the shader source text in bgShader.
		backgroundMaterial = new Material(bgShader);
		
		titleStyle = Hierarchy.GetComponentWithTag<GUIStyleList>().lookup["KaijuTitleText"].guiStyle;
		textStyle = Hierarchy.GetComponentWithTag<GUIStyleList>().lookup["KaijuText"].guiStyle;
	}
	const string bgShader =
@"
Shader ""Hidden/Clear"" 
{
	Properties 
	{
		_MainTex	(""Base (RGB)"", 2D) = ""white"" {}
	}
	
	SubShader 
	{
		LOD 100
		ColorMask RGBA
		Pass 
		{
			Lighting Off			
			SetTexture [_MainTex] {combine texture}
		}
	}
}
	";

	GUIStyle titleStyle;
	GUIStyle textStyle;
	void OnGUI() {
        // OnGUI runs for several event types per frame, so drawing only on repaint renders the
        // panel once per frame.
        if(Event.current.type != EventType.repaint)
        {
            return;    
        }
			
		Rect area = Master2D.Rectangle("FLOATING_TEXTAREA");
		// Draw calls until the reset below go into the offscreen texture and not to the screen.
		Graphics.SetRenderTarget(targetTexture);
		
		// Bottom is area.height and top is 0, so y grows downward and matches GUI rectangle
		// coordinates.
		Matrix4x4 matrix = Matrix4x4.Ortho (0.0f, area.width, area.height, 0.0f, -100.0f, 100.0f);
		GL.LoadProjectionMatrix (matrix);
		Graphics.DrawTexture(new Rect(0, 0, area.width, area.height), background, backgroundMaterial);
 
		// An empty or null key skips that label, so a panel can show any subset of titles and
		// texts.
		if (!string.IsNullOrEmpty (title1Key)) {
			GUI.Label (Master2D.Rectangle ("FLOATING_TITLE_A"), Localization.Translate(title1Key), titleStyle);
		}
		if (!string.IsNullOrEmpty (text1Key)) {
			GUI.Label (Master2D.Rectangle ("FLOATING_TEXT_A"), Localization.Translate(text1Key).ToStickyUpper(), textStyle);
		}

		if (!string.IsNullOrEmpty (title2Key)) {
			GUI.Label (Master2D.Rectangle ("FLOATING_TITLE_B"), Localization.Translate(title2Key), titleStyle);
		}
		if (!string.IsNullOrEmpty (text2Key)) {
			GUI.Label (Master2D.Rectangle ("FLOATING_TEXT_B"), Localization.Translate(text2Key).ToStickyUpper(), textStyle);
		}
		
		if (icon1 != null) {
			GUI.DrawTexture (Master2D.Rectangle ("FLOATING_ICON_1"), icon1);
		}
		if (icon2 != null) {
			GUI.DrawTexture (Master2D.Rectangle ("FLOATING_ICON_2"), icon2);
		}
		if (icon3 != null) {
			GUI.DrawTexture (Master2D.Rectangle ("FLOATING_ICON_3"), icon3);
		}
		
		// Without this reset, later GUI drawing would keep going into the panel texture.
		Graphics.SetRenderTarget(null);
	}
}
