using UnityEngine;
using System;

// Composes the poster chosen in the grid into renderTexture (the background image, the robot seen
// by posterCamera, the foreground image, then the name, flag, tagline and credits) and shows it.
// posterCamera stays disabled, clears depth only and renders on demand; poster element rects are
// in poster pixels.
public class PosterRenderer : MonoBehaviour
{
	public PostersGrid postersGrid;
	public Camera posterCamera;
	public BlueprintRenderer blueprint;
	public JaegerName jaegerName;
	public FlagSelector flagSelector;
	public CountryLibrary countries;
	public Tagline tagline;
	public GUIStyleAsset creditsStyle;
	public string previewElement = "SHARE_POSTER_PREVIEW";

	public event Action<PosterItem> onPosterChanged = delegate {};
	public RenderTexture renderTexture { get; private set; }

	PosterItem poster;

	public void Init()
	{
		Show(postersGrid.currentPoster);
	}

	public void DisableRenderer()
	{
		SetLight(false);
		if (blueprint.blueOn)
			blueprint.DisableBlueprint();
	}

	public void Draw()
	{
		postersGrid.Draw();
		if (postersGrid.currentPoster != poster)
			Show(postersGrid.currentPoster);
		if (Event.current.type == EventType.Repaint)
			Compose();
		GUI.DrawTexture(Master2D.Rectangle(previewElement), renderTexture, ScaleMode.ScaleToFit);
	}

	void Show(PosterItem next)
	{
		bool changed = next != poster;
		SetLight(false);
		poster = next;
		SetLight(true);

		// The texture matches the background image, so a download is at the poster's full size.
		var background = poster.backgroundImage;
		if (renderTexture == null || renderTexture.width != background.width || renderTexture.height != background.height)
		{
			Destroy(renderTexture);
			renderTexture = new RenderTexture(background.width, background.height, 24);
			posterCamera.targetTexture = renderTexture;
		}
		posterCamera.transform.position = poster.cameraTransform.position;
		posterCamera.transform.rotation = poster.cameraTransform.rotation;

		if (poster.type == PosterType.Blueprint)
			blueprint.EnableBlueprint(!blueprint.blueOn);
		else if (blueprint.blueOn)
			blueprint.DisableBlueprint();

		if (changed)
			onPosterChanged(poster);
	}

	void SetLight(bool on)
	{
		if (poster != null && poster.light != null)
			poster.light.enabled = on;
	}

	void Compose()
	{
		var active = RenderTexture.active;
		RenderTexture.active = renderTexture;
		var full = new Rect(0, 0, renderTexture.width, renderTexture.height);
		GUI.DrawTexture(full, poster.backgroundImage);
		posterCamera.Render();
		if (poster.foregroundImage != null)
			GUI.DrawTexture(full, poster.foregroundImage);

		// Name, flag and tagline belong only to posters that allow a name, as their selectors do.
		if (poster.allowName)
		{
			GUI.Label(Master2D.Rectangle(poster.logoElement2D), jaegerName.displayName, poster.textStyle.guiStyle);
			var country = flagSelector.currentCountry;
			if (!string.IsNullOrEmpty(country))
			{
				GUI.DrawTexture(Master2D.Rectangle(poster.flagIconElem), countries.GetFlag(country));
				GUI.Label(Master2D.Rectangle(poster.flagNameElem), Localization.TranslateSheet("countries", country).ToStickyUpper(), poster.flagNameStyle.guiStyle);
			}
			if (tagline.tagline != null)
				GUI.Label(Master2D.Rectangle(poster.taglineElem), Localization.Translate(tagline.tagline), poster.taglineStyle.guiStyle);
		}
		GUI.Label(Master2D.Rectangle(poster.leftCreditsElement2D), Localization.Translate(poster.leftCreditsKey), creditsStyle.guiStyle);
		GUI.Label(Master2D.Rectangle(poster.centerCreditsElement2D), Localization.Translate(poster.centerCreditsKey), creditsStyle.guiStyle);
		GUI.Label(Master2D.Rectangle(poster.rightCreditsElement2D), Localization.Translate(poster.rightCreditsKey), creditsStyle.guiStyle);
		RenderTexture.active = active;
	}
}
