using UnityEngine;

// Shared destruction mask of a fully ruined building: alpha 0 everywhere, as if every part had been
// hit away.
public static class RuinAllBuildings
{
	static Texture2D _maskTexture;

	public static Texture2D maskTexture
	{
		get
		{
			if (_maskTexture == null)
			{
				_maskTexture = new Texture2D(DestructionMask.MASK_WIDTH, DestructionMask.MASK_HEIGHT, TextureFormat.Alpha8, true);
				_maskTexture.wrapMode = TextureWrapMode.Repeat;
				_maskTexture.SetPixels(new Color[DestructionMask.MASK_WIDTH * DestructionMask.MASK_HEIGHT]);
				_maskTexture.Apply();
			}
			return _maskTexture;
		}
	}
}
