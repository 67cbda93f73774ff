/*
 * Destroys its GameObject when the camera-released event fires, and listens only while the
 * component is enabled.
 */
using UnityEngine;

public class SpawnPosition : MonoBehaviour
{
	void OnEnable()
	{
		GameEvents.onCameraReleased.Subscribe(OnCameraReleased);
	}

	void OnDisable()
	{
		GameEvents.onCameraReleased.Unsubscribe(OnCameraReleased);
	}

	void OnCameraReleased()
	{
		Destroy(gameObject);
	}
}
