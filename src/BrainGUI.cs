/*
 * Draws two brain images and an animated wave strip between them, faded by an alpha set from
 * outside. Update scrolls the wave material's highlight texture sideways.
 */
using UnityEngine;

public class BrainGUI : MonoBehaviour, IFadable {

	const float SPEED = 5;

	public Texture2D brainTexture;
	public Shader brainShader;

	public Material waveMat;

	float _alpha;
	public float alpha
	{
		get
		{
			return _alpha;
		}
		set
		{
			_alpha = value;
		}
	}

	void Update()
	{
		// The offset wraps over the highlight scale plus 0.5. With scale 1 the value runs from 1
		// down to -0.5 and repeats every 1.5 / 5 = 0.3 seconds.
		waveMat.SetTextureOffset("_HighLight", Vector2.right * (1-(Time.time * SPEED % (waveMat.GetTextureScale("_HighLight").x + 0.5f))));	
	}

	void OnGUI()
	{
		// Skips all drawing when fully faded out.
		if (alpha == 0)
		{
			return;
		}

		GUI.color = new Color(1,1,1, alpha);
		GUIUtils.Draw(Master2D.Rectangle("BRAIN_A"), brainTexture, brainShader);
		GUIUtils.Draw(Master2D.Rectangle("BRAIN_B"), brainTexture, brainShader);
		GUIUtils.Draw(Master2D.Rectangle("BRAIN_CONNECTION"), waveMat);
	}
}
