/*
 * Level phase that plays a cutscene. Activation disables player input, adds a time modifier of
 * cutsceneTimeScale and requests hudAlphaMode. It then starts one coroutine that waits for the
 * cutscene and another that watches interruptKeys, and either one sets completed. Deactivation
 * restores input, hard-cuts back to the third-person camera and releases the time modifier and HUD
 * mode.
 */
using UnityEngine;
using System.Collections;

public class WaitForCutscene : LevelPhase 
{
	public Cutscene cutsceneToWaitFor;

	public HudAlphaManager.Mode hudAlphaMode = HudAlphaManager.Mode.On;
	GameHUDAlphaManager _hudAlphaManager;
	protected GameHUDAlphaManager hudAlphaManager
	{ get { return _hudAlphaManager ?? (_hudAlphaManager = Hierarchy.GetComponentWithTag<GameHUDAlphaManager>("HUD")); } }

	public KeyCode[] interruptKeys = new KeyCode[]
	{
		KeyCode.Space,
		KeyCode.JoystickButton0,
		KeyCode.JoystickButton1,
	};

	public float cutsceneTimeScale = 1.0f;

	CameraControl camControl;
	Camera3rdPersonRestricted c3rd;

	public override void OnActivate ()
	{
		// Found on activation because OnDeactivate cuts back to c3rd.
		camControl = Hierarchy.GetComponentWithTag<CameraControl>();
		c3rd = camControl.GetComponentInChildren<Camera3rdPersonRestricted>();
		
		PlayerInput playerInput = Hierarchy.GetComponentWithTag<PlayerInput>("Player");
		playerInput.Disable( this );

		base.OnActivate ();

		TimeManager.AddTimeModifier(this, cutsceneTimeScale);

		hudAlphaManager.RequestMode(this, hudAlphaMode);

		StartCoroutine("DoWaitForCutscene");
		StartCoroutine("WaitForSkip");
	}

	public override void OnDeactivate()
	{
		PlayerInput playerInput = Hierarchy.GetComponentWithTag<PlayerInput> ("Player");
		playerInput.Enable (this);

		// can't fade if this is the issue!
		camControl.HardCut(c3rd);
		TimeManager.RemoveTimeModifier(this);

		hudAlphaManager.ReleaseMode(this);

		base.OnDeactivate();
	}

	IEnumerator WaitForSkip()
	{
		while(true)
		{
			// A skip stops the waiting coroutine and the cutscene, then sets completed one frame
			// later.
			if( _running && KeysDown() )
			{
				StopCoroutine("DoWaitForCutscene");
				cutsceneToWaitFor.StopCutscene();
				yield return null;

				completed = true;
			}

			yield return null;
		}
	}

	bool KeysDown()
	{
		foreach( KeyCode kc in interruptKeys )
		{
			if( Input.GetKeyDown(kc) )
				return true;
		}

		return false;
	}

	IEnumerator DoWaitForCutscene()
	{
		// Waits on what Play returns plus one more frame before completing.
		yield return cutsceneToWaitFor.Play();
		yield return null;

		completed = true;
	}
}
