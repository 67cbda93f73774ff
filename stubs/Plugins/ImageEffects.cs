// Stand-in for the engine's standard image effects and the outside camera effects: fields only, no rendering.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material m_Material;

	/// <summary>
	/// The standard base also has a Start check that disables an effect without a supported shader;
	/// this stub has none.
	/// </summary>
	protected Material material
	{
		get
		{
			if (m_Material == null)
				m_Material = new Material(shader);
			return m_Material;
		}
	}
}

public class GlowEffect : MonoBehaviour
{
	public float glowIntensity;
}

public class Bloom : MonoBehaviour
{
	public float bloomIntensity;
	public float bloomThreshhold;
	public Color bloomThreshholdColor;
	public float sepBlurSpread;
}

public class ColorCorrectionEffect : ImageEffectBase
{
	public Texture textureRamp;
}

public class EdgeDetectMeshLines : MonoBehaviour
{
}

public class EdgeDetectCombine : MonoBehaviour
{
}

public class GlitchEffect : MonoBehaviour
{
	public float position;
	public float power;
	public float size;
}

public class PostRefract : MonoBehaviour
{
	public float power;
}
