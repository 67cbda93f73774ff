using System.Collections;
using UnityEngine;

// Full-screen black overlay; alpha 1 is black. Made on first use and kept across levels.
public class FaderOnGUI : MonoBehaviour
{
	static FaderOnGUI _instance;

	public int FADE_DEPTH = -10000;
	public float alpha;
	int fades;

	public static FaderOnGUI instance
	{
		get
		{
			if (!_instance)
			{
				GameObject go = new GameObject("FaderOnGUI");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<FaderOnGUI>();
			}
			return _instance;
		}
	}

	public static void Maxxed()
	{
		FadeTo(1f, 0f);
	}

	public static Coroutine FadeIn(float time = 1f)
	{
		return FadeTo(0f, time);
	}

	public static Coroutine FadeOut(float time)
	{
		return FadeTo(1f, time);
	}

	// A newer fade takes over; the older one ends early so whoever waits on it goes on.
	public static Coroutine FadeTo(float alpha, float time)
	{
		FaderOnGUI f = instance;
		return f.StartCoroutine(f.Fade(alpha, time, ++f.fades));
	}

	IEnumerator Fade(float to, float time, int id)
	{
		float from = alpha;
		Timer t = new Timer(time);
		while (t && id == fades)
		{
			alpha = Mathf.Lerp(from, to, t.progress);
			yield return null;
		}
		if (id == fades)
			alpha = to;
	}

	void OnGUI()
	{
		GUI.depth = FADE_DEPTH;
		GUI.color = new Color(0f, 0f, 0f, alpha);
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Imaging.blankTexture);
	}
}
