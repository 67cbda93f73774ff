/*
 * Each time the player enters the scene, makes this object's transform the center that the tagged
 * minimap GUI follows and turns toward.
 */
using UnityEngine;

public class MiniMapCenter : MonoBehaviour
{
	public void OnEnable()
	{
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
	}

	public void OnDisable()
	{
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
	}

	void OnPlayerEnteredScene(RobotHandle robo, BundleLoader.BundleHandle bundle)
	{
		Hierarchy.GetComponentWithTag<MiniMapGUI>("MiniMap").SetCenter(transform);
	}
}
