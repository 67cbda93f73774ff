/*
 * Logs an error whenever an object carrying this component awakes.
 */
using UnityEngine;

public class WarningSkybox : MonoBehaviour 
{
	void Awake()
	{
		Debug.LogError("WARNING! Please remove the Skybox from this scene. It should be somewhere else!");
	}	
}
