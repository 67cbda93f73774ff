using UnityEngine;
using System;

// Hands the current poster as a base64 PNG to the page, which posts it to the platform.
public class ShareBtn : PostButton
{
	public enum Platform { Facebook, Twitter, Tumblr }

	public Platform platform;
	public ScreenshotTaker screenshotTaker;
	public PosterRenderer posterRenderer;

	protected override void Click()
	{
		var rt = posterRenderer.renderTexture;
		var poster = screenshotTaker.GetScreenshot(rt.width, rt.height, TextureFormat.ARGB32, rt);
		var base64 = Convert.ToBase64String(poster.EncodeToPNG());
		Destroy(poster);

		// The page's share popup would be hidden behind a fullscreen player.
		Screen.fullScreen = false;
		TrackClick(platform);
		Application.ExternalCall("sharePoster", platform.ToString(), base64);
	}
}
