/*
 * Draws a fading scan panel in the immediate-mode GUI: two localized labels, a still background
 * strip and three scrolling wave strips, all tinted by the alpha a fader sets through IFadable.
 * Start looks up the text styles and builds one ScrollingElement per wave, each with its own
 * material from the shared shader. OnGUI draws only while alpha is nonzero. DrawFaded is the
 * common drawing step: it emits up to three GL quads whose outer edges go to clear, so a strip
 * fades in at the left and out at the right. ScrollingElement hands it a material whose texture
 * offset moves on each repaint.
 */
using UnityEngine;

public class AlgorithmicScanGUI : MonoBehaviour, IFadable {
    public float _alpha;
	public Texture2D scanWaveBackground;
	public Texture2D sineTex;
	public Texture2D waveTex;
	public Color sine_1_color;
	public Color sine_2_color;
	public Color sine_3_color;
	public Shader shader;

    private GUIStyle titleStyle;
    private GUIStyle subTitleStyle;
    private ScrollingElement sine1;
    private ScrollingElement sine2;
    private ScrollingElement sine3;
    private Material material;

    public float alpha {
        get { return _alpha; }
        set { _alpha = value; }
    }

    private void Start () {
        titleStyle = Hierarchy.GetComponentWithTag <GUIStyleList>().lookup["scan_title_style"].guiStyle;
        subTitleStyle = Hierarchy.GetComponentWithTag <GUIStyleList>().lookup["scan_subtitle_style"].guiStyle;
        sine1 = new ScrollingElement(shader, sine_1_color, sineTex, 5f, 0.21f, 0.7f, 3f, 1f);
        sine2 = new ScrollingElement(shader, sine_2_color, sineTex, 8f, 0.45f, 1.5f, 3f, 0f);
		sine3 = new ScrollingElement(shader, sine_3_color, waveTex, 3f, 0.06f, 0.2f, 3f, 0.4f);
        material = new Material(shader);
	}
	
	private void OnGUI() {
        // At zero alpha no label or GL draw is issued at all.
        if (alpha == 0) return;
        // DrawFaded reads GUI.color for its opaque vertices, so the fade alpha must be set before
        // any strip is drawn.
        GUI.color = new Color(1f, 1f, 1f, alpha);

        TextUtils.Label(Master2D.Rectangle("SCAN_TITLE"), Localization.Translate("scan_title"), titleStyle);
        TextUtils.Label(Master2D.Rectangle("SCAN_SUBTITLE"), Localization.Translate("scan_subtitle"), subTitleStyle);

		// GL drawing only has an effect while repainting, so the background texture is bound only
		// then.
		if (Event.current.type == EventType.Repaint) {
			material.SetTexture("_MainTex", scanWaveBackground);
			DrawFaded(Master2D.Rectangle("SCAN_WAVE"), material);
		}

        // These run for every GUI event, but each element moves its offset and draws only on
        // Repaint.
        sine1.Draw(Master2D.Rectangle("SCAN_WAVE_SINE_1"));
        sine2.Draw(Master2D.Rectangle("SCAN_WAVE_SINE_2"));
        sine3.Draw(Master2D.Rectangle("SCAN_WAVE_SINE_3"));
	}

	/// <summary>
	/// Fades are fractions of the rect width. Example with width 200 and the defaults 0.1 and 0.5:
	/// the left quad spans x 0 to 20 going from clear to GUI.color, the middle 20 to 100 at full
	/// colour, the right 100 to 200 back to clear. Texture u uses the same fractions, so the
	/// texture lines up across all three quads.
	/// </summary>
	public static void DrawFaded(Rect rect, Material mat, float leftFade = 0.1f, float rightFade = 0.5f) {
		if (Event.current.type != EventType.Repaint) return;

		float left = rect.width * leftFade;
		float right = rect.width * rightFade;
		mat.SetPass(0);
		GL.Begin(GL.QUADS);
		// With a zero fade the quad would have no width, so it is skipped; the right side is
		// handled the same way.
		if (leftFade > 0f) {
			GL.Color(Color.clear);
			GL.TexCoord3(0f, 1f, 0f);
			GL.Vertex3(rect.x, rect.y, 0f);
			GL.Color(GUI.color);
			GL.TexCoord3(leftFade, 1f, 0f);
			GL.Vertex3(rect.x + left, rect.y, 0f);
			GL.Color(GUI.color);
			GL.TexCoord3(leftFade, 0f, 0f);
			GL.Vertex3(rect.x + left, rect.y + rect.height, 0f);
			GL.Color(Color.clear);
			GL.TexCoord3(0f, 0f, 0f);
			GL.Vertex3(rect.x, rect.y + rect.height, 0f);
		}
		// Vertices go top-left, top-right, bottom-right, bottom-left, the same order as in both
		// fade quads.
		GL.Color(GUI.color);
		GL.TexCoord3(leftFade, 1f, 0f);
		GL.Vertex3(rect.x + left, rect.y, 0f);
		GL.Color(GUI.color);
		GL.TexCoord3(1f - rightFade, 1f, 0f);
		GL.Vertex3(rect.x + rect.width - right, rect.y, 0f);
		GL.Color(GUI.color);
		GL.TexCoord3(1f - rightFade, 0f, 0f);
		GL.Vertex3(rect.x + rect.width - right, rect.y + rect.height, 0f);
		GL.Color(GUI.color);
		GL.TexCoord3(leftFade, 0f, 0f);
		GL.Vertex3(rect.x + left, rect.y + rect.height, 0f);
		if (rightFade > 0f) {
			GL.Color(GUI.color);
			GL.TexCoord3(1f - rightFade, 1f, 0f);
			GL.Vertex3(rect.x + rect.width - right, rect.y, 0f);
			
			GL.Color(Color.clear);
			GL.TexCoord3(1f, 1f, 0f);
			GL.Vertex3(rect.x + rect.width, rect.y, 0f);
			
			GL.Color(Color.clear);
			GL.TexCoord3(1f, 0f, 0f);
			GL.Vertex3(rect.x + rect.width, rect.y + rect.height, 0f);
			
			GL.Color(GUI.color);
			GL.TexCoord3(1f - rightFade, 0f, 0f);
			GL.Vertex3(rect.x + rect.width - right, rect.y + rect.height, 0f);
		}
		GL.End();
	}

	/// <summary>
	/// One tinted, horizontally tiled texture that scrolls at a speed swinging between minSpeed and
	/// maxSpeed, drawn through DrawFaded.
	/// </summary>
	public class ScrollingElement {
		private readonly float tiling;
		private readonly float minSpeed;
		private readonly float maxSpeed;
		private readonly float sineTime;
		private readonly float sineScale;
		private float offset;
		private Material mat;

        public ScrollingElement(Shader shader, Color color, Texture2D tex, float tiling = 5f, float minSpeed = 0.3f, float maxSpeed = 1f, float sineTime = 3f, float sineScale = 1f) {
			this.tiling = tiling;
			this.minSpeed = minSpeed;
			this.maxSpeed = maxSpeed;
			this.sineTime = sineTime;
			this.sineScale = sineScale;
			mat = new Material(shader);
			mat.mainTexture = tex;
			mat.color = color;
		}
		
		public void Draw(Rect rect, float leftFade = 0.1f, float rightFade = 0f) {
			// Lerp factor swinging from 0 to sineScale over sineTime seconds; with sineScale 0 the
			// speed stays at minSpeed. Example: sineTime 3 and sineScale 0.4 give a factor of 0.4
			// at Time.time 0.75 and 0 at 2.25.
			float time = (Mathf.Sin(Time.time * Mathf.PI * 2f / sineTime) + 1f) / 2f * sineScale;
			float offsetPerSec = Mathf.Lerp(minSpeed, maxSpeed, time) * Time.deltaTime;
			// Moving only on Repaint keeps the several GUI events per frame from adding the step
			// more than once; the % keeps the offset within one texture width.
			if (Event.current.type == EventType.Repaint) offset = (offset + offsetPerSec) % 1f;
			// The texture repeats tiling times across the rect; the offset then slides those
			// repeats sideways.
			mat.SetTextureScale("_MainTex", new Vector2(tiling, 1f));
			mat.SetTextureOffset("_MainTex", new Vector2(offset, 0));
			AlgorithmicScanGUI.DrawFaded(rect, mat, leftFade, rightFade);
		}
	}
}
