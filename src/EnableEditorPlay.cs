/*
 * Boots a level played directly when no tagged camera controller exists yet. It additively loads
 * shared scenes, announces the camera and waits for the bundle loader. For standalone missions it
 * then fires the mission, player and camera events in order. Its OnGUI spinner is drawn only while
 * the component is enabled, so toggling enabled shows or hides the loading screen.
 */
using UnityEngine;
using System.Collections;

public class EnableEditorPlay : MonoBehaviour 
{
	const float rotationSpeed = 180;
	public Texture2D loadingIcon;
	float angle = 0;
	
	public Missions.MissionType missionToStart;
	
	public bool showLoadingScreen = true;
	
	void Awake() 
	{
		// With a tagged CameraControl already present, nothing is loaded and the spinner is
		// switched off.
		if(Hierarchy.GetComponentWithTag<CameraControl>("CameraControl") == null)
		{
			if(Hierarchy.GetComponentWithTag<GameJaegerLoader>("BundleLoader") != null)
			{
				StartCoroutine("StartLoadFromShatterdome");
			}
			else
			{	
				StartCoroutine("StartLevel");
			}
		}
		else
		{
			enabled = false;
		}
	}
	
	IEnumerator StartLoadFromShatterdome()
	{
		enabled = false;
		Application.LoadLevelAdditive("_AdditiveGameComponents");	
		
		yield return null;
		
		CameraControl camCtrl = Hierarchy.GetComponentWithTag<CameraControl>("CameraControl");	
		GameEvents.OnCameraLoaded(camCtrl);
	}
	
	IEnumerator StartLevel()
	{
		if(showLoadingScreen)
		{
			FaderOnGUI.Maxxed();
			enabled = true;
		}
		Application.LoadLevelAdditive("_AdditiveMenuComponents");
		Application.LoadLevelAdditive("_AdditiveGameComponents");	
		
		// Additively loaded scenes appear only after this frame, so the tagged lookups below wait
		// one frame.
		yield return null;
		
		CameraControl camCtrl = Hierarchy.GetComponentWithTag<CameraControl>("CameraControl");	
		GameEvents.OnCameraLoaded(camCtrl);
		
		GameJaegerLoader loader = Hierarchy.GetComponentWithTag<GameJaegerLoader>("BundleLoader");
		
		while(loader.loading)
			yield return null;
		
		if(showLoadingScreen)
		{
			FaderOnGUI.FadeIn(0.3f);
		}
		enabled = false;
		
		
		if(LevelInfo.isStandaloneMission)
		{
			gameObject.tag = "Untagged";
			
			// A mission already recorded in CurrentMission overrides the inspector's
			// missionToStart, both here and when the mission begins.
			if(!CurrentMission.wasSet)
			{
				GameEvents.OnInitializeMission(missionToStart);
			}
			else
			{
				GameEvents.OnInitializeMission(CurrentMission.missionType);
			}
			
			GameEvents.OnPlayerEnteredScene(loader.handle, null);

			GameEvents.OnCameraPositioned(camCtrl);
			GameEvents.OnCameraReleased(camCtrl);
			GameEvents.OnCameraReady(camCtrl);
			
			
			if(!CurrentMission.wasSet)
			{
				GameEvents.OnBeginMission(missionToStart);
			}
			else
			{
				GameEvents.OnBeginMission(CurrentMission.missionType);
			}
			loader.handle.gameObject.BroadcastMessage("OnGameStart", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void OnGUI() 
	{
		if(!showLoadingScreen)
			return;
		
		// A very low depth draws the spinner above other OnGUI output.
		GUI.depth = -10001;
		
		Vector2 center = new Vector2(Screen.width/2, Screen.height/2);
		GUIUtility.RotateAroundPivot(angle, center);
		GUI.DrawTexture(new Rect(center.x - loadingIcon.width/2, center.y - loadingIcon.height/2, loadingIcon.width, loadingIcon.height), loadingIcon);
		
		// OnGUI runs several times per frame, so advancing only on Repaint keeps the rotation at
		// 180 degrees per second.
		if(Event.current.type == EventType.Repaint)
			angle += Time.deltaTime*rotationSpeed;
	}
}
