/*
 * Shows a spinning loader until level initialization reports ready, then sends the Next event.
 */
using UnityEngine;
using System.Collections;

public class InitLoaderScreen : InterfaceScreen
{
	public GameObject cameraRoot;
	public Texture2D loadSpinner;

	protected override void Activate()
	{
		StartCoroutine("WaitForInit");
	}


	private IEnumerator WaitForInit()
	{
		yield return LevelInitialization.WaitUntilReady();
		Debug.Log ("Level finished loading");
		
		SendEvent("Next");
	}


	private void OnGUI () 
	{
		var rect = Master2D.Rectangle("SCREEN_LOAD_SPINNER");

		// Turns at 300° per second in the negative direction. For example, at t = 1.5 s the angle
		// is -450 % 360 = -90.
		GUIUtility.RotateAroundPivot(Time.time * -300 % 360, rect.center);
		GUI.DrawTexture(rect, loadSpinner);
	}
}
