/*
 * Scrolls the main texture's offset linearly with time on both axes, optionally adding a sine sway
 * on x.
 */
using UnityEngine;

public class scrollTexture : MonoBehaviour
{
	public bool sine = false;
	public float scrollTextureSpdY =0.5f;
	public float scrollTextureSpdX =0.5f;
	public float sineScale = 3f;

	void Update() 
	{
		float offsetX = Time.time * scrollTextureSpdX;
		float offsetY = Time.time * scrollTextureSpdY;
		if (sine) {
			offsetX += Mathf.Sin(Time.time) * sineScale;
		}			
		renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
	}
}
