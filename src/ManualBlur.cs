/*
 * Copies the source render texture into the destination with a single Graphics.Blit.
 */
using UnityEngine;

public static class ManualBlur
{
	public static void Blur(RenderTexture source, RenderTexture destination, int iterations, float spread, Shader shader, float strength)
	{
		Graphics.Blit(source, destination);
	}
}
