/*
 * Holds the fader fully opaque until the loader is ready or disabled, then fades it to 0.
 * Meanwhile it draws a loading label one depth above the fade layer.
 */
using UnityEngine;
using System.Collections;

public class TempLoadingScreen : MonoBehaviour 
{
	public GameJaegerLoader loader;
	public GUIStyle style;
	
	protected IEnumerator Start()
	{
		FaderOnGUI.Maxxed();
		
		while (loader.enabled && !loader.ready)
			yield return null;
		
		FaderOnGUI.FadeTo(0, 2);
	}
	
	protected void OnGUI()
	{
		GUI.depth = FaderOnGUI.instance.FADE_DEPTH - 1;
		// The label fades four times faster than the fader: fader alpha 0.9 gives 0.6, and 0.75 or
		// lower gives 0.
		var alpha = Mathf.Clamp01(1 - 4 * (1-FaderOnGUI.instance.alpha));
		GUI.color = new Color(1, 1, 1, alpha );
		
		var saveColor = GUI.color;
		
		GUI.Label(Master2D.screenRect, "Constructing Jaeger model...", style);
		
		GUI.color = saveColor;
	}
}
