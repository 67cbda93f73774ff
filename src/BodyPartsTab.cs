/*
 * Screen that draws the body-parts tab on each OnGUI pass: the tool frame, the labels, the parts,
 * effects and decals grids, and the save button. Activate resets the camera zoom and turns on edge
 * detection. Deactivate hides the info frame, turns edge detection off and stops the tips.
 */
using UnityEngine;

public class BodyPartsTab : InterfaceScreen
{
	public ToolsFrame toolFrameBack;
	public OnGUILabel titleLabel;
	public OnGUILabel attachLabel;
	public OnGUILabel decalsLabel;
	public OnGUILabel effectsLabel;
	public BodyPartsGrid itemsGrid;
	public EffectsGrid effectsGrid;
	public DecalsGrid decalsGrid;
	public ItemInfoFrame infoFrame;
	public EdgeDetectMeshLines edgeDetect;
	public EdgeDetectCombine edgeDetectCombine;
	public SaveDesignBtn saveBtn;
	public OnGUITips constructTips;
	public CameraZoom cameraZoom;

	protected override void Activate()
	{
		cameraZoom.zoom = cameraZoom.defaultZoom;
		//enable edge detect
		edgeDetect.enabled = true;
		edgeDetectCombine.enabled = true;

		GA.Settings.SetCustomArea("ConstructTab");
	}

	protected override void Deactivate()
	{
		infoFrame.visible = false;
		edgeDetect.enabled = false;
      	edgeDetectCombine.enabled = false;
		constructTips.StopTips();
	}

	void OnGUI()
	{
		// A depth of -1 draws this GUI in front of elements at the default depth 0.
		GUI.depth = -1;
		toolFrameBack.Draw();
		// The labels copy the frame's alpha so they fade together with it.
		titleLabel.alpha = toolFrameBack.alpha;
		titleLabel.Draw();
		attachLabel.alpha = toolFrameBack.alpha;
		attachLabel.Draw();
		itemsGrid.Draw();

		effectsLabel.alpha = toolFrameBack.alpha;
		effectsLabel.Draw();
		effectsGrid.Draw();

		decalsLabel.alpha = toolFrameBack.alpha;
		decalsLabel.Draw();
		decalsGrid.Draw();
		

		// The save button is disabled in the Windows and macOS standalone players.
		GUI.enabled = Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.OSXPlayer;
		saveBtn.alpha = toolFrameBack.alpha;
		saveBtn.Draw();
		
	}
}
