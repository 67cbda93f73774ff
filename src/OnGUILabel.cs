using UnityEngine;

public class OnGUILabel : OnGUIElement {
	
	/// <summary>
	/// Whenever the label's text should be localized with the Localization utility.
	/// </summary>
	public bool localized;
	
	/// <summary>
	/// The GUI style asset.
	/// </summary>
	public GUIStyleAsset labelStyle;
	
	/// <summary>
	/// This is the label's text.
	/// </summary>
	public string labelText;
	
	private string text;
	
	/// <summary>
	/// Draw the label.
	/// </summary>
	public override void Draw () {
		GUI.depth = guiDepth;
		// Translated once and cached; SetText replaces the cache and is translated at that point
		// when localized is set.
		if(text == null && labelText != null){
			text = localized ? Localization.Translate(labelText) : labelText;
		}
		
		Rect rect = Master2D.Rectangle(elementId);
		ButtonUtils.Label(rect, text, labelStyle.guiStyle, scale, alpha, rotation);
	}

	public void SetText(string text){
		this.text = localized ? Localization.Translate(text) : text;
	}
}
