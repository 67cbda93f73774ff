/*
 * Serializable grid entry describing one poster: its type, orientation, images, camera transform,
 * light, text styles, and the 2D element names and localization keys for its credits and tagline.
 */
using UnityEngine;

[System.Serializable]
public class PosterItem : GridItem {
	public PosterType type;
	/// <summary>
	/// When false, Tagline disables its buttons while this poster is selected.
	/// </summary>
	public bool allowName;
	public int pose;
	
	public string logoElement2D;
	public PosterOrientation orientation;
	
	public Texture2D backgroundImage;
	public Texture2D foregroundImage;
	
	public Transform cameraTransform;
	
	public GUIStyleAsset textStyle;
	public GUIStyleAsset flagNameStyle;
	public GUIStyleAsset taglineStyle;
	
	public string flagIconElem;
	public string flagNameElem;
	public Light light;

	public string leftCreditsElement2D = "POSTER_HOR_CREDITS_LEFT";
	public string centerCreditsElement2D = "POSTER_HOR_CREDITS_CENTER";
	public string rightCreditsElement2D = "POSTER_HOR_CREDITS_RIGHT";
	public string taglineElem = "POSTER_HOR_TAGLINE";

	public string leftCreditsKey = "bottom_credits_light_left";
	public string centerCreditsKey = "bottom_credits_light_center";
	public string rightCreditsKey = "bottom_credits_light_right";
}
