/*
 * Keeps one active instance that toggles fullscreen when the configured key is pressed. A later
 * duplicate destroys only its own component.
 */
using UnityEngine;
using System.Collections;

public class Hotkeys : MonoBehaviour
{
	public bool fullscreen = false;
	public KeyCode goFullScreen = KeyCode.F;

	static Hotkeys _instance;

	void Start ()
	{
		if (_instance != null)
		{
			Destroy(this);
			return;
		}
		_instance = this;
		StartCoroutine(CheckInput());
	}

	IEnumerator CheckInput()
	{
		// Polls the key once per frame, for as long as the component lives.
		while (true)
		{
			if (Input.GetKeyDown(goFullScreen))
			{
				fullscreen = !fullscreen;
				FullScreen.ToggleFullScreen();
			}
			
			yield return null;
		}
	}
}
