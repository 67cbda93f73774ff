/*
 * Sets up the simulator room. Awake loads the HUD scene additively, detaches this object, blacks
 * out the screen and collects the player's audio players. When a camera loads, it fades in, spawns
 * the footstep shaker, gives it those players and starts a loop of alternating left and right
 * shakes while the controller moves. Releasing the camera stops the shake.
 */
using UnityEngine;
using System.Collections;

public class SimulatorRoomStartup : MonoBehaviour
{
	public GameObject footstepShakerPrefab;
	
	public CharacterController firstPersonController;
	AudioPlayer[] players;
	
	FootStepShaker shaker;
	
	void Awake()
	{
		Application.LoadLevelAdditive("_AdditiveSimulatorHUD");

		LevelReloader.currentScene = null;
		transform.parent = null;
		
		FaderOnGUI.Maxxed();
		
		players = firstPersonController.GetComponentsInChildren<AudioPlayer>();
	}
	
	void OnCameraLoaded(CameraControl ctrl)
	{
		FaderOnGUI.FadeIn(1f);
		GameObject go = (GameObject) (Instantiate(footstepShakerPrefab));
		
		shaker = go.GetComponentInChildren<FootStepShaker>();
		shaker.footstepPlayers = players;
		
		StartCoroutine("Shake" , shaker);
	}
	
	void Start()
	{
		GameEvents.OnEnteredSimulatorRoom();
	}
	
	IEnumerator Shake()
	{
	    float power;
	    while (true)
		{
			while(firstPersonController.velocity.magnitude == 0f)yield return null;
			
			//left foot (right hand)
			power = Mathf.Clamp01(firstPersonController.velocity.magnitude / 100f);
		
			shaker.LeftShake(power * 0.8f);
	        
			// Each shake lasts 0.7 s, then the loop waits for movement again before the other
			// side.
			yield return new WaitForSeconds(0.7f);
			shaker.StopShake();

			while(firstPersonController.velocity.magnitude == 0f)yield return null;
			//right foot (left hand)
			power = Mathf.Clamp01(firstPersonController.velocity.magnitude / 100f);

			shaker.RightShake(power * 0.8f);
	        
			yield return new WaitForSeconds(0.7f);
			shaker.StopShake();

		}
	}
	
	void OnCameraReleased()
	{
		shaker.StopShake();
		StopCoroutine("Shake");
	}
	
	void OnEnable()
	{
		GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
		GameEvents.onCameraReleased.Subscribe(OnCameraReleased);
		// Resubscribes when the event lists are cleared, so the camera handlers stay registered.
		GameEvents.onEventsCleared.Subscribe(OnEnable);
	}
	
	void OnDisable()
	{
		GameEvents.onCameraLoaded.Unsubscribe(OnCameraLoaded);
		GameEvents.onCameraReleased.Unsubscribe(OnCameraReleased);
	}
}
