/*
 * Draws a vertical list of effect names, one per table row of its 2D element, and reacts to left
 * clicks on a row.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropDownEffectsMenu : OnGUIElement
{
	public GUIStyleAsset textStyle;
	public List<string> effects = new List<string>() {"None", "Flames", "Gipsy", "Icey"};

	public float xpos;
	bool visible;
	float clickTime;

	void Start()
	{
		// The element's table gets one row per entry, so Rectangle(elementId, 0, i) addresses row
		// i.
		Master2D.GetElement2D(elementId).tableSettings.rows = effects.Count;
	}

	public void ShowMenu()
	{
		enabled = true;
		visible = true;
	}

	public void HideMenu()
	{
		visible = false;
		enabled = false;
	}

	void OnGUI()
	{
		if(visible)
		{
			Color c = GUI.color;
			c.a = alpha;
			GUI.color = c;
			Rect elementRect = Master2D.Rectangle(elementId);
			// xpos replaces the element's x every frame, so the menu's horizontal place is set
			// from outside.
			elementRect.x = xpos;
			Master2D.SetRectangle(elementId, elementRect);
			for(int i = 0; i < effects.Count; i++)
			{
				Rect rect = Master2D.Rectangle(elementId, 0, i);
				ButtonUtils.Label(rect, effects[i], textStyle.guiStyle, scale, alpha, rotation);

				// Clicks within 0.15 s of the last accepted one are ignored.
				if(rect.Contains(TextUtils.guiMousePos) && Input.GetMouseButtonDown(0) && Time.time - clickTime > 0.15f)
				{
					clickTime = Time.time;
					SelectEffect(i);
				}
			}
		}
	}

	void SelectEffect(int i)
	{
		Debug.Log("Selected effect: " + effects[i].ToString());
	}
}
