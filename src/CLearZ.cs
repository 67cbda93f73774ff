/*
 * Clears only the depth buffer during GUI drawing at depth 100000.
 */
using UnityEngine;

public class CLearZ : MonoBehaviour {
	
	void OnGUI()
	{
		GUI.depth = 100000;
		GL.Clear(true, false, Color.clear);
	}
}
