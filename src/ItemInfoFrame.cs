/*
 * Popup frame showing a grid item's icon, translated name and description. Grids call ShowInfo
 * when an item is hovered and HideInfo when the mouse leaves. Both calls run fade coroutines, and
 * visible, animating and hiding record which phase is running. OnGUI draws only while visible with
 * an item set.
 */
using UnityEngine;
using System;
using System.Collections;

public class ItemInfoFrame : OnGUIElement
{
	public string frameId;
	public string iconId;
	public string nameId;
	public string descriptionId;

	public GUIStyleAsset nameStyle;
	public GUIStyleAsset descriptionStyle;

	public Texture2D frameBackground;
	public Texture2D iconBackground;

	public Vector2 fullScreenCenterPos;
	public ToolsFrame toolsFrame;

	Vector2 initCenterPos;

	GridItem gridItem;
	public float appearAfter = 0.5f;
	public bool visible;
	public bool animating;
	bool hiding;
	/// <summary>
	/// The object that last called ShowInfo; a HideInfo call from any other object is ignored, so
	/// one grid can't hide a frame another grid opened.
	/// </summary>
	UnityEngine.Object callerObject;
	public float iconScale = 0.9f;
	public Vector2 iconOffset;

	void Start()
	{
		initCenterPos = rect.center;
		alpha = 0.0f;
	}

	void OnGUI()
	{
		if(visible && gridItem != null)
		{
			// On screens wider than 1000 px the frame sits 10 px below the tools frame; otherwise
			// it goes back to the center recorded in Start.
			if(Screen.width > 1000.0f)
			{
				Rect rect = Master2D.Rectangle(toolsFrame.elementId);	

				SetPosition(new Vector2(rect.x, rect.y + rect.height + 10.0f));
			} else
			{
				SetCenter(initCenterPos);
			}

			Rect iconRect = Master2D.Rectangle(iconId);

			Color origColor = GUI.color;
			Color c = origColor;
			Matrix4x4 orig = GUI.matrix;
			c.a = alpha;
			GUI.color = c;
			// Scale and rotation pivot on the icon's center; GUI color and matrix are restored at
			// the end.
			GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), Math.Center(iconRect));
			GUIUtility.RotateAroundPivot(rotation, Math.Center(iconRect));
			GUI.DrawTexture(Master2D.Rectangle(frameId), frameBackground);
			GUI.DrawTexture(Master2D.Rectangle(iconId), iconBackground);
			if(gridItem.icon != null)
			{
				
				
				Rect icon = Master2D.Rectangle(iconId);
				// The icon shrinks from the rect's top-left, so 100 by 100 at 0.9 becomes 90 by
				// 90, and then moves by iconOffset.
				icon.width *= iconScale;
				icon.height *= iconScale;
				icon.x += iconOffset.x;
				icon.y += iconOffset.y;
				GUI.DrawTexture(icon, gridItem.icon);
			}

			string itemName = Localization.Translate(gridItem.nameKey);
			string itemDescription = Localization.Translate(gridItem.descriptionKey);

			ButtonUtils.Label(Master2D.Rectangle(nameId), itemName, nameStyle.guiStyle, scale, alpha, rotation);
			ButtonUtils.Label(Master2D.Rectangle(descriptionId), itemDescription, descriptionStyle.guiStyle, scale, alpha, rotation);

			GUI.color = origColor;
			GUI.matrix = orig;

		}
	}

	public Coroutine ShowInfo(GridItem item, UnityEngine.Object caller)
	{
		callerObject = caller;
		gridItem = item;

		// An interrupted fade is cancelled and visible cleared, so DoShowInfo fades in again from
		// the current alpha.
		if(animating || hiding)
		{
			StopCoroutine("DoHideInfo");
			hiding = false;
			animating = false;
			visible = false;
		}
		StopCoroutine("DoShowInfo");
		return StartCoroutine("DoShowInfo");
	}

	IEnumerator DoShowInfo()
	{
		if(!visible)
		{
			animating = true;
			visible = true;
			yield return FadeAlpha(1.0f, 0.25f, EasingType.easeOut);
			animating = false;
		}

		yield return null;
	}

	public Coroutine HideInfo(UnityEngine.Object caller)
	{
		// The call is also ignored while a fade-in runs; it returns null when no fade starts.
		if(!hiding && !animating && caller == callerObject)
		{
			hiding = true;
			StopCoroutine("DoHideInfo");
			return StartCoroutine("DoHideInfo");
		}
		return null;
	}

	IEnumerator DoHideInfo()
	{
		yield return FadeAlpha(0.0f, 0.25f, EasingType.easeIn);
		// visible clears only after the fade, so the frame keeps drawing while it fades out.
		visible = false;
		hiding = false;
		yield return null;
	}
}
