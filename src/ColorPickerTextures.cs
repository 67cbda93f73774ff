/*
 * Builds and caches the small textures the colour picker draws: a vertical hue gradient, a
 * horizontal black-to-white strip, two selector marker images and a plain white square. Each
 * property creates its texture on first read and sets clamp wrapping and HideAndDontSave, which
 * keeps it out of the hierarchy and out of saved scenes. It then fills the pixels, uploads them
 * with Apply and afterwards returns the cached instance. A texture destroyed elsewhere compares
 * equal to null in Unity, so the next read rebuilds it.
 */
using UnityEngine;



	public class ColorPickerTextures
	{

		/// <summary>
		/// One column of 16 rows, with hue rising from bottom to top.
		/// </summary>
		Texture2D _hue;
		public Texture2D hue
		{
			get
			{
				if(_hue == null)
				{
					_hue = new Texture2D(1, 16, TextureFormat.RGBA32, false);
					_hue.wrapMode = TextureWrapMode.Clamp;
					_hue.hideFlags = HideFlags.HideAndDontSave;
					Color[] pix = _hue.GetPixels();
					// Row i gets hue i/16 at full saturation, brightness and alpha. Row 0 is the
					// bottom in SetPixels order and gets hue 0; row 15 gets 0.9375. Clamp wrapping
					// keeps the two ends from blending into each other when the strip is
					// stretched.
					for(int i = 0; i < _hue.height; i++)
					{
						HSBAColor temp = new HSBAColor((float)i/(float)_hue.height, 1, 1, 1);
						pix[i] = temp.ToRGB();
					}
					_hue.SetPixels(pix);
					_hue.Apply();
				}
				return _hue;
			}
		}

		Texture2D _alpha;
		public Texture2D alpha
		{
			get
			{
				if(_alpha == null)
				{
					// Sixteen columns in one row.
					_alpha = new Texture2D(16, 1, TextureFormat.RGBA32, false);
					_alpha.wrapMode = TextureWrapMode.Clamp;
					_alpha.hideFlags = HideFlags.HideAndDontSave;
					Color[] pix = _alpha.GetPixels();
					for(int i = 0; i < _alpha.width; i++)
					{
						// Column i gets grey level i/16, so the right end is 0.9375 grey rather
						// than pure white.
						pix[i] = Color.Lerp(Color.black, Color.white, (float)i/(float)_alpha.width);
					}
					_alpha.SetPixels(pix);
					_alpha.Apply();
				}
				return _alpha;
			}
		}

		Texture2D _satBriSelector;
		public Texture2D satBriSelector
		{
			get
			{
				if(_satBriSelector == null)
				{
					// Uses the default format with mipmaps, unlike the gradients.
					_satBriSelector = new Texture2D(16, 16);
					_satBriSelector.wrapMode = TextureWrapMode.Clamp;
					_satBriSelector.hideFlags = HideFlags.HideAndDontSave;
					// SetPixels fills the texture row by row from the bottom, 16 entries per row,
					// and needs exactly width times height entries, so this list must stay at 256
					// if edited.
					Color[] pix = new Color[]{
						Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.black,Color.white,Color.white,Color.black,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.white,Color.white,Color.black,Color.black,Color.white,Color.white,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.clear,Color.clear,Color.black,Color.white,Color.black,Color.black,Color.clear,Color.clear,Color.black,Color.black,Color.white,Color.black,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.clear,Color.black,Color.white,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.white,Color.black,Color.clear,Color.clear,
						Color.clear,Color.black,Color.white,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.white,Color.black,Color.clear,
						Color.clear,Color.black,Color.white,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.white,Color.black,Color.clear,
						Color.black,Color.white,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.white,Color.black,
						Color.black,Color.white,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.white,Color.black,
						Color.clear,Color.black,Color.white,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.white,Color.black,Color.clear,
						Color.clear,Color.black,Color.white,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.white,Color.black,Color.clear,
						Color.clear,Color.clear,Color.black,Color.white,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.white,Color.black,Color.clear,Color.clear,
						Color.clear,Color.clear,Color.clear,Color.black,Color.white,Color.black,Color.black,Color.clear,Color.clear,Color.black,Color.black,Color.white,Color.black,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.white,Color.white,Color.black,Color.black,Color.white,Color.white,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.black,Color.white,Color.white,Color.black,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.black,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear
					};
					_satBriSelector.SetPixels(pix);
					_satBriSelector.Apply();
				}
				return _satBriSelector;
			}
		}

		Texture2D _hueSelector;
		public Texture2D hueSelector
		{
			get
			{
				if(_hueSelector == null)
				{
					// An 8x8 arrow that the picker flips or rotates for the hue and alpha markers.
					_hueSelector = new Texture2D(8, 8);
					_hueSelector.wrapMode = TextureWrapMode.Clamp;
					_hueSelector.hideFlags = HideFlags.HideAndDontSave;
					// Fills the texture row by row from the bottom, 8 entries per row; SetPixels
					// needs all 64.
					Color[] pix = new Color[]{
						Color.clear,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.black,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.black,Color.white,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.black,Color.white,Color.white,Color.black,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.black,Color.white,Color.white,Color.black,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.black,Color.white,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.black,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,
						Color.clear,Color.black,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear,Color.clear
					};
					_hueSelector.SetPixels(pix);
					_hueSelector.Apply();
				}
				return _hueSelector;
			}
		}

		
		Texture2D _blank;
		public Texture2D blank
		{
			get
			{
				if(_blank == null)
				{
					// A 2x2 white square, so GUI.color alone decides the drawn colour; the picker
					// uses it for the black borders and the tinted palette swatches.
					_blank = new Texture2D(2, 2);
					_blank.wrapMode = TextureWrapMode.Clamp;
					Color[] pix = new Color[]{
						Color.white,Color.white,
						Color.white,Color.white
					};
					_blank.hideFlags = HideFlags.HideAndDontSave;
					_blank.SetPixels(pix);
					_blank.Apply();
				}
				return _blank;
			}
		}
	}
