using UnityEngine;

// Texture button (isButton set) that hides or shows the customizer GUI so the poster can be seen.
public class PreviewButton : OnGUITexture
{
	public override void OnClick()
	{
		base.OnClick();
		Hierarchy.GetComponentWithTag<CustomizerEvents>().ToggleGUI();
	}
}
