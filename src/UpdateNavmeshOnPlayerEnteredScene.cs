/*
 * Rebuilds the assigned navigation entity's mesh each time the player enters a scene while this
 * component is enabled.
 */
using UnityEngine;

public class UpdateNavmeshOnPlayerEnteredScene : MonoBehaviour
{
	public NavigationEntity navigationEntity;
	
	void OnEnable()
	{ GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene); }
	
	void OnDisable()
	{ GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene); }
	
	void OnPlayerEnteredScene(RobotHandle robotHandle, BundleLoader.BundleHandle bundleHandle)
	{
		navigationEntity.UpdateNavigationMesh();
	}
}
