/*
 * Blits the screen through the effect material, passing it the vignette texture and the current,
 * possibly fading, strength.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Mapped Vignetting")]
public class MappedVignetting : FadableImageEffect
{
	public Texture2D vignettingTexture;

	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{
		// Strength is clamped to 0 to 1 and written back before use.
		effectStrength = Mathf.Clamp01(effectStrength);

		material.SetTexture("_VignetteTex", vignettingTexture);
		material.SetFloat("_Strength", effectStrength);

		Graphics.Blit(source, destination, material);
	}
}
