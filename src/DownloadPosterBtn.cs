/*
 * Saves the poster selected in the grid as a PNG. It takes a screenshot from the poster render
 * texture, sized to the poster's background image. On Windows and macOS players it writes the file
 * to a Posters folder beside the data folder and shows the file name for five seconds. On other
 * platforms it passes the image to the page as base64 through an external call.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class DownloadPosterBtn : PostButton {
	public ScreenshotTaker screenshotTaker;
	public PostersGrid postersGrid;
	public PosterRenderer posterRenderer;
	public GUIStyleAsset feedbackText;
	
	string feedback;
		
	protected override void Click() {
		var currentPoster = postersGrid.currentPoster;
		
		if (currentPoster != null) {
			var t = currentPoster.backgroundImage;
			var width = t.width;
			var height = t.height;
			
			var result = screenshotTaker.GetScreenshot(width, height, TextureFormat.ARGB32, posterRenderer.renderTexture);
			var bytes = result.EncodeToPNG();
			
			// The texture is destroyed right after encoding, because only the PNG bytes are used
			// below.
			Destroy(result);
			
			if (Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer) {
				DirectoryInfo directory = Directory.CreateDirectory(Path.Combine(Application.dataPath, "../Posters"));
				// hh is the 12-hour clock, so a save at 14:05:09 gets the time part 02-05-09.
				string fileName = string.Format("{0}_{1}.png", "DESIGN", DateTime.Now.ToString ("yyyy-MM-dd_hh-mm-ss"));
				File.WriteAllBytes(Path.Combine(directory.FullName, fileName), bytes);
				StartCoroutine(ShowPrompt(fileName));
			} else {
				var base64 = Convert.ToBase64String(bytes);
				
				// We exit fullscreen so the popup appears properly			
				if (Screen.fullScreen) {
					Screen.fullScreen = false;
				}

				// Only this branch records the download event; the desktop branch above does not
				// call TrackClick.
				TrackClick(null);

				Application.ExternalCall("downloadImage", "JaegerPoster.png", base64);
			}
		}
	}
	
	
	IEnumerator ShowPrompt(string fileName) {
		feedback = string.Format("Poster saved as: {0}", fileName).ToUpper();
		yield return new WaitForSeconds(5f);
		feedback = string.Empty;
	}
	
	void OnGUI() {
		GUI.depth = -1000;
		if (!string.IsNullOrEmpty(feedback)){
			GUI.Label(Master2D.Rectangle("DOWNLOAD_FEEDBACK_LINE"), feedback, feedbackText.guiStyle);
		}
	}
}
