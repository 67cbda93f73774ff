/*
 * Edits the robot's colours and material on the finalize screen. Three colour toggles choose
 * whether the picker edits the primary, secondary or decal shader colour. Update copies the
 * picker's colour into that slot each frame and marks the design unsaved when it changes. Material
 * toggles apply the preset at the same index. Activate reads the shader's current colours into a
 * cache so that switching toggles brings back each slot's colour.
 */
using UnityEngine;
using System.Collections.Generic;

public class FinalizeDesignScreen : InterfaceScreen
{
	public CustomizerRobotInterface robotInterface;

	public ToolsFrame toolFrameBack;
	public OnGUILabel titleLabel;
	public OnGUIColorPicker colorPicker;
	public List<OnGUIIconTextButton> colorToggles;
	public OnGUILabel materialsTitle;
	public List<OnGUIIconTextButton> materialToggles;
	public MaterialPresets materialPresets;

	public OnGUITips tutorialTips;
	public SaveDesignBtn saveBtn;
	
	private List<Color> colors = new List<Color>();
	private int activeToggle;
	private int activeColor = 0;


	protected override void Initialize()
	{
		// The material toggle starts on the default preset, and the colour toggle starts on the
		// primary slot.
		activeToggle = materialPresets.defaultPreset;
		activeColor = 0;
	}
	
	
	protected override void Activate()
	{
		if(robotInterface == null)
			robotInterface = Hierarchy.GetComponentWithTag<CustomizerRobotInterface>("RobotInterface");

		if(robotInterface == null)
		{
			Debug.Log ("Robot Interface not found");
		}
		else if(robotInterface.handle.isValid)
		{
			// Cache order is primary, secondary, decal, which matches the activeColor values 0 to
			// 2 used in Update.
			colors.Clear();
			colors.Add(robotInterface.handle.shaderSettings.primary);
			colors.Add(robotInterface.handle.shaderSettings.secondary);
			colors.Add(robotInterface.handle.shaderSettings.decal);

			colorPicker.color = colors[activeColor];

			if(!colorToggles[activeColor].toggled)
				colorToggles[activeColor].Toggle();

			if(!materialToggles[activeToggle].toggled)
				materialToggles[activeToggle].Toggle ();
		}

		tutorialTips.ShowTips();
		GA.Settings.SetCustomArea("ColorsTab");
	}


	protected override void Deactivate()
	{
		tutorialTips.StopTips();
	}


	/// <summary>
	/// Writes only when the picker differs from the shader, so the design is marked unsaved only on
	/// a real change.
	/// </summary>
	void Update()
	{
		switch(activeColor)
		{
			case 0:
				if(colorPicker.color != robotInterface.handle.shaderSettings.primary)
				{
					robotInterface.currentDesignSaved = false;
					robotInterface.handle.shaderSettings.primary = colorPicker.color;
				}
				break;
			case 1:
				if(colorPicker.color != robotInterface.handle.shaderSettings.secondary)
				{
					robotInterface.currentDesignSaved = false;
					robotInterface.handle.shaderSettings.secondary = colorPicker.color;
				}
				break;
			case 2:
				if(colorPicker.color != robotInterface.handle.shaderSettings.decal)
				{
					robotInterface.currentDesignSaved = false;
					robotInterface.handle.shaderSettings.decal = colorPicker.color;
				}
				break;
		}
	}


	void OnGUI()
	{
		toolFrameBack.Draw();
		titleLabel.Draw();
		colorPicker.Draw();
		DrawColorToggles();
		DrawMaterialToggles();

		// The save button is disabled in the Windows and macOS standalone players.
		GUI.enabled = Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.OSXPlayer;
		saveBtn.alpha = toolFrameBack.alpha;
		saveBtn.Draw();
	}


	private void DrawColorToggles()
	{
		for (int i=0; i<colorToggles.Count; ++i) 
		{
			colorToggles[i].Draw();
			if(colorToggles[i].wasClicked && activeColor != i)
				SwitchColorPicker(i);
		}
	}


	/// <summary>
	/// Saves the picker's colour for the outgoing slot before loading the new slot's colour.
	/// Indexes past the cache, including every index when the cache is empty, are ignored.
	/// </summary>
	private void SwitchColorPicker(int i)
	{
		if( i < colors.Count )
		{
			colorToggles[activeColor].Toggle();
			colors[activeColor] = colorPicker.color;
			activeColor = i;
			colorPicker.color = colors[i];
			colorToggles[i].Toggle();
		}
	}


	private void DrawMaterialToggles()
	{
		materialsTitle.Draw();
		for (int i=0; i<materialToggles.Count; ++i) 
		{
			materialToggles[i].Draw();
			if(materialToggles[i].wasClicked && activeToggle != i)
			{
				DeactivateOption( activeToggle );
				ActivateOption( i );
			}
		}
	}

	
    private void DeactivateOption(int i)
    {
    	// int.MaxValue means no toggle is active, until ActivateOption sets a real index.
    	activeToggle = int.MaxValue;
    	if(i < materialToggles.Count)
	        materialToggles[i].Toggle();
    }

    
	private void ActivateOption( int i )
	{
		activeToggle = i;
		materialToggles[i].Toggle();
		
		// A toggle without a matching preset index only changes its toggle state and leaves the
		// shader alone.
		if(i < materialPresets.presets.Count)
		{
			robotInterface.handle.shaderSettings.reflectionColor = materialPresets.presets[i].reflectionColor;
			robotInterface.handle.shaderSettings.specular1 = materialPresets.presets[i].specularColor;
		}
	}
}
