/*
 * Draws a title and three scrolling wave strips built from AlgorithmicScanGUI.ScrollingElement,
 * all faded by the alpha a fader sets through IFadable; nothing is drawn at zero alpha.
 */
using UnityEngine;

public class AudiCortexGUI : MonoBehaviour, IFadable {
    private float _alpha;
    public Texture2D sine1Tex;
	public Texture2D sine2Tex;
	public Texture2D sine3Tex;
	public Color sine_1_color;
	public Color sine_2_color;
	public Color sine_3_color;
	public Shader shader;

    private GUIStyle titleStyle;
    private AlgorithmicScanGUI.ScrollingElement sine1;
    private AlgorithmicScanGUI.ScrollingElement sine2;
    private AlgorithmicScanGUI.ScrollingElement sine3;
    
    public float alpha {
        get { return _alpha; }
        set { _alpha = value; }
    }

    private void Start () {
        titleStyle = Hierarchy.GetComponentWithTag <GUIStyleList>().lookup["audi_title_style"].guiStyle;
        sine1 = new AlgorithmicScanGUI.ScrollingElement(shader, sine_1_color, sine1Tex, 5f, 0.11f, 0.35f, 2.5f, 1f);
        // sineScale 0 keeps the factor at 0, so this strip always moves at -0.22 and scrolls the
        // other way.
        sine2 = new AlgorithmicScanGUI.ScrollingElement(shader, sine_2_color, sine2Tex, 4f, -0.22f, 0.5f, 2.5f, 0f);
        // Factor tops out at 0.4, so speed ranges from 0.03 to 0.03 + 0.4 × 0.07 = 0.058.
        sine3 = new AlgorithmicScanGUI.ScrollingElement(shader, sine_3_color, sine3Tex, 3f, 0.03f, 0.1f, 2f, 0.4f);
	}
	
	private void OnGUI() {
        if (alpha == 0) return;
        GUI.color = new Color(1f, 1f, 1f, alpha);

        TextUtils.Label(Master2D.Rectangle("AUDICORTEX_TITLE"), Localization.Translate("audi_cortex"), titleStyle);

        // No left fade and a 0.1 right fade on each strip; drawing sine2 first puts it behind the
        // other two.
        sine2.Draw(Master2D.Rectangle("AUDICORTEX_WAVE_2"), 0f, 0.1f);
        sine1.Draw(Master2D.Rectangle("AUDICORTEX_WAVE_1"), 0f, 0.1f);
        sine3.Draw(Master2D.Rectangle("AUDICORTEX_WAVE_3"), 0f, 0.1f);
	}
}
