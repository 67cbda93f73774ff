/*
 * Switches this object's renderer on when the object awakes.
 */
using UnityEngine;

public class EnableRendererOnAwake : MonoBehaviour {
	
	void Awake() 
	{
		renderer.enabled = true;
	}
}
