/*
 * Image effect that runs each frame through the base class's material in one blit, also in edit
 * mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class InvertEffect : ImageEffectBase
{
	public void OnRenderImage( RenderTexture source, RenderTexture destination )
	{
		Graphics.Blit( source, destination, material );
	}
}
