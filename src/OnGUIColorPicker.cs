/*
 * Draws a label and a color picker built from two elements looked up by identifier, and writes the
 * picked color back into the public color field on each Draw. Alpha, scale and rotation are
 * applied around the element's center while drawing, then restored.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnGUIColorPicker : OnGUIElement
{
	public OnGUILabel pickerLabel;
	public string sideBarId;
    public Color color;
    ColorPicker colorPicker;
    /// <summary>
    /// Passed to every DrawWindow call; this class adds nothing to it.
    /// </summary>
    List<Color> usedColors = new List<Color>();

	void Start()
    {
        // Built in Start, so either identifier missing from Master2D throws here.
        colorPicker = new ColorPicker(Master2D.GetElement2D(elementId), Master2D.GetElement2D(sideBarId), null, null, null);

		if (pickerLabel == null)
			pickerLabel = GetComponent<OnGUILabel>();
		
		if (pickerLabel == null)
			Debug.Log("No label attached to object");
	}
	
	public override void Draw() 
	{
		GUI.depth = guiDepth;
		
	    Color originalColor = GUI.color;
        Color c = originalColor;
		Matrix4x4 originalMatrix = GUI.matrix;
        Matrix4x4 m = originalMatrix;

		// Only the alpha changes; the color channels of the current GUI color are kept.
		originalColor.a = alpha;
		GUI.color = originalColor;

        Rect r = rect;
		GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), Math.Center(r));
		GUIUtility.RotateAroundPivot(rotation, Math.Center(r));
		
		pickerLabel.Draw();
        color = PickColor(color);

        GUI.color = c;
        GUI.matrix = m;
	}

    Color PickColor(Color c)
    {
        colorPicker.color = c;
        colorPicker.DrawWindow(usedColors);
        return colorPicker.color;
    }
}
