/*
 * Loads the robot design when activated and shows "Loading..." until it is done. It then shows an
 * "Open Design" button that sends the Next event.
 */
using UnityEngine;
using System.Collections;

public class LoadDesignScreen : InterfaceScreen
{
	public CustomizerRobotInterface robotInterface;

	public string titleElementId;
	public string buttonElementId;
	
	public GUIStyleAsset titleStyle;
	public GUIStyleAsset buttonStyle;
	
	private bool finishedLoading = false;


	protected override void Activate()
	{
		// Stops any load already running first, so activating again restarts loading instead of
		// running two loads.
		StopCoroutine("LoadDesign");
		StartCoroutine("LoadDesign");
	}


	private IEnumerator LoadDesign()
	{
		yield return robotInterface.LoadDesign();
		finishedLoading = true;
	}


	void OnGUI()
	{
		if(!finishedLoading)
		{
			TextUtils.Label(Master2D.Rectangle(titleElementId), 
	        	"Loading...", titleStyle);
		}
		else
		{
			TextUtils.Label(Master2D.Rectangle(titleElementId), 
	        	"Loading Complete", titleStyle);
			
			if( ButtonUtils.Button(Master2D.Rectangle(buttonElementId), "Open Design", buttonStyle.guiStyle) )
				OpenCustomizer();
		}
	}
	
	
	private void OpenCustomizer()
	{
		SendEvent("Next");
	}
}
