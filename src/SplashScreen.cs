/*
 * Shows a logo for a single frame, then loads the next scene in build order.
 */
using System.Collections;
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	public Texture2D logo;

	private IEnumerator Start()
	{
		yield return null;
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	private void OnGUI()
	{
		GUI.DrawTexture(Master2D.Rectangle("LOGO"), logo, ScaleMode.ScaleToFit);
	}
}
