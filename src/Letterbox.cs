using System.Collections;
using UnityEngine;

// Cinematic black bars at the top and bottom of the screen, each height of the screen high when
// shown, sliding in and out over the time given.
public class Letterbox : MonoBehaviour
{
	public float height = 0.1f;
	float amount;
	int fades;

	public void Show(float time = 1f)
	{
		StartCoroutine(Slide(1f, time, ++fades));
	}

	public void Hide(float time = 1f)
	{
		StartCoroutine(Slide(0f, time, ++fades));
	}

	// A newer slide takes over from one still running.
	IEnumerator Slide(float to, float time, int id)
	{
		float from = amount;
		Timer t = new Timer(time);
		while (t && id == fades)
		{
			amount = Mathf.Lerp(from, to, t.progress);
			yield return null;
		}
		if (id == fades)
			amount = to;
	}

	void OnGUI()
	{
		if (amount <= 0f)
			return;
		// Above the HUD, below the fader.
		GUI.depth = -9000;
		GUI.color = Color.black;
		float h = Screen.height * height * amount;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, h), Imaging.blankTexture);
		GUI.DrawTexture(new Rect(0f, Screen.height - h, Screen.width, h), Imaging.blankTexture);
	}
}
