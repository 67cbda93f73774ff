/*
 * Loads the additive menu scene when the level is the shatterdome and freezes the robot once it
 * loads. The robot-loaded handler stores the handle, sets all animation speeds to 0 and hides the
 * tagged character shadow. OnDestroy restores the speeds to 1.
 */
using UnityEngine;

public class ShatterdomeInitialization : MonoBehaviour
{
	public TextAsset defaultDesign;

	public Texture2D selectTexture;
	public Texture2D unselectTexture;

	private RobotHandle handle;

	void Start()
	{
		if (LevelInfo.isShatterdome)
		{
			Application.LoadLevelAdditive("_AdditiveMenuComponents");
		}
	}
	
	private void OnEnable()
	{
		GameEvents.onRobotLoaded.Subscribe(OnRobotLoaded);
	}

	private void OnDisable()
	{
		GameEvents.onRobotLoaded.Unsubscribe(OnRobotLoaded);
	}
	
	private void OnDestroy()
	{
		handle.gameObject.GetComponentInChildren<AnimationProperties>().MultiplyAllSpeed(1f);
	}
	
	private void OnRobotLoaded(RobotHandle handle)
	{
		this.handle = handle;

		AutoCharacterShadow ss = Hierarchy.GetComponentWithTag<AutoCharacterShadow>("CharacterShadow");
		handle.gameObject.GetComponentInChildren<AnimationProperties>().MultiplyAllSpeed(0f);

		ss.gameObject.SetActive(false);
	}
}
