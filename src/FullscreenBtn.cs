/*
 * Fullscreen toggle button whose images follow the screen mode. Windowed mode shows the original
 * images. Fullscreen shows inactiveImage, with minimizeHoverImage on hover.
 */
using UnityEngine;

public class FullscreenBtn : OnGUITexture 
{
	public Texture2D minimizeHoverImage;

	Texture2D maxImage;
	Texture2D maxImageHover;

	public bool draw;

	protected override void Start()
	{
		// The inspector images are kept as the windowed pair before anything swaps them.
		maxImage = normalImage;
		maxImageHover = hoverImage;
		Master2D.SubscribeToResolutionUpdates(this);
	}

	void OnResolutionChanged()
	{
		if(Screen.fullScreen)
		{
			hoverImage = minimizeHoverImage;
			normalImage = inactiveImage;
		} else
		{
			normalImage = maxImage;
			hoverImage = maxImageHover;
		}
	}

	public override void OnClick ()
	{
		base.OnClick ();
		FullScreen.ToggleFullScreen();

		if(Screen.fullScreen)
		{
			hoverImage = minimizeHoverImage;
			normalImage = inactiveImage;
		} else
		{
			normalImage = maxImage;
			hoverImage = maxImageHover;
		}

		
	}

	void OnGUI()
	{
		// Drawn only while draw is set.
		if(draw)
		{
			Draw();
		}
	}

}
