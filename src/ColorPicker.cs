/*
 * Immediate-mode HSBA colour picker drawn inside caller-supplied rectangles: a
 * saturation/brightness square, a hue bar, an optional alpha bar, an optional RGBA readout and an
 * optional paged palette. DrawWindow is called on each GUI event; it draws the widgets and keeps
 * the widget being dragged in dragging between calls. While a drag lasts it hides the cursor and
 * moves a virtual pointer, mouseDragPos, by mouse-axis deltas, then maps that pointer back into
 * the colour. The colour lives in HSB form in _color, and the satBri texture is rebuilt only when
 * the hue changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorPicker
{

	enum DragType
	{
		none,
		hue,
		satBri,
		alpha
	}

	/// <summary>
	/// Factor turning each call's Mouse X/Y axis reading into movement of mouseDragPos.
	/// </summary>
	const float magicSpeedNumber = 2.0f;

	/// <summary>
	/// Shared by every picker instance; its textures are built on first access.
	/// </summary>
	static ColorPickerTextures sTextures = new ColorPickerTextures();

	Element2D boxElement;
	Element2D sideBarElement;
	Element2D alphaElement;
	Element2D textElement;
	Element2D paletteElement;
	GUIStyle arrowStyle;
	Texture2D arrowTexture;

	/// <summary>
	/// Reading refreshes the cached RGB copy from _color, so changes made by dragging show up here;
	/// writing replaces both forms.
	/// </summary>
	public Color color
	{
		get
		{
			_rgbColor = _color.ToRGBSafe();
			return _rgbColor;
		}
		set
		{
			_rgbColor = value;
			_color = new HSBAColor(_rgbColor);
		}
	}
	Color _rgbColor;
	HSBAColor _color;

	/// <summary>
	/// Colour the satBri texture was last generated for; only its hue is compared.
	/// </summary>
	HSBAColor prevSL;
	Texture2D _satBri;
	Texture2D satBri
	{
		get
		{
			if(_satBri == null)
			{
				_satBri = new Texture2D(16, 16, TextureFormat.RGBA32, false);
				_satBri.wrapMode = TextureWrapMode.Clamp;
				_satBri.hideFlags = HideFlags.HideAndDontSave;
				prevSL.hue = _color.hue + 0.1f;		//to force colours to generate
			}

			// Pixel index x * width + y makes x the row and y the column, so saturation runs left
			// to right and brightness bottom to top in sixteenths; column 8 gets saturation 0.5.
			if(prevSL.hue != _color.hue)
			{
				Color[] pix = _satBri.GetPixels();
				for (int y = 0; y < _satBri.width; y++)
				{
					for (int x = 0; x < _satBri.height; x++)
					{
						HSBAColor temp = _color;
						temp.saturation = (float)y/(float)_satBri.width;
						temp.brightness = (float)x/(float)_satBri.height;

						pix[x * _satBri.width + y] = temp.ToRGB();
					}
				}
				_satBri.SetPixels(pix);
				_satBri.Apply();
				prevSL = _color;
			}
			return _satBri;
		}
	}

	public bool picking
	{
		get { return _picking; }
	}

	/// <summary>
	/// Widget the current drag started on; it survives between DrawWindow calls until a mouse-up.
	/// </summary>
	DragType dragging;
	bool _picking;

	private string curID;
	/// <summary>
	/// Index of the first palette entry shown; it moves in steps of one page, two rows of
	/// colorAmount swatches.
	/// </summary>
	private int paletteIndex = 0;

	/// <summary>
	/// Without an arrow style and texture the palette page buttons are not drawn.
	/// </summary>
	public ColorPicker(Element2D boxElement, Element2D sideBarElement, Element2D alphaElement, Element2D textElement, Element2D paletteElement)
	: this(boxElement, sideBarElement, alphaElement, textElement, paletteElement, null, null)
	{}

	/// <summary>
	/// alphaElement, textElement and paletteElement may be null to leave those sections out;
	/// boxElement and sideBarElement are read unconditionally.
	/// </summary>
	public ColorPicker(Element2D boxElement, Element2D sideBarElement, Element2D alphaElement, Element2D textElement, Element2D paletteElement, GUIStyle arrowStyle, Texture2D arrowTexture)
	{
		this.boxElement = boxElement;
		this.sideBarElement = sideBarElement;
		this.alphaElement = alphaElement;
		this.textElement = textElement;
		this.paletteElement = paletteElement;
		this.arrowStyle = arrowStyle;
		this.arrowTexture = arrowTexture;
	}

	/// <summary>
	/// Clamps only x and y; z passes through.
	/// </summary>
	public Vector3 ClampToRect(Rect r, Vector3 v)
	{
		v.x = Mathf.Clamp(v.x, r.x, r.x + r.width);
		v.y = Mathf.Clamp(v.y, r.y, r.y + r.height);
		return v;
	}

	/// <summary>
	/// Virtual pointer in GUI coordinates, with y growing downward. It is seeded from the real
	/// cursor when a drag starts and then moved by axis deltas.
	/// </summary>
	Vector3 mouseDragPos = Vector3.zero;

	Vector2 Center(Rect r)
	{
		return new Vector2(r.x + r.width * 0.5f, r.y + r.height * 0.5f);
	}

	public void DrawWindow()
	{
		DrawWindow(null);
	}

	public void DrawWindow(List<Color> colorOptions)
	{
		Rect mainRect = boxElement.rect;
		Rect sideBarRect = sideBarElement.rect;
		Rect alphaRect = new Rect();
		Rect textRect = new Rect();

		bool useAlpha = alphaElement != null;
		bool useText = textElement != null;
		// The palette needs both a palette element and a non-empty list.
		bool useColorOptions = paletteElement != null && colorOptions != null && colorOptions.Count > 0;

		//black borders
		GUI.color = Color.black;
		GUI.DrawTexture(mainRect, sTextures.blank);
		GUI.DrawTexture(sideBarRect, sTextures.blank);

		if(useAlpha)
		{
			alphaRect = alphaElement.rect;
			GUI.DrawTexture(alphaRect, sTextures.blank);
		}

		//main area
		GUI.color = Color.white;
		// alphaBlend is false, so the square draws opaque whatever the current alpha.
		GUI.DrawTexture(mainRect, satBri, ScaleMode.StretchToFill, false);

		//side area
		GUI.DrawTexture(sideBarRect, sTextures.hue);
		//alpha
		if(useAlpha)
		{
			GUI.DrawTexture(alphaRect, sTextures.alpha);
		}

		//colour pickers
		//main
		Vector2 satBriPos = new Vector2(_color.saturation * mainRect.width + mainRect.x, (1 - _color.brightness) * mainRect.height + mainRect.y);
		// Marker sits at the current saturation and brightness: saturation 0.25 and brightness
		// 0.75 in a 100x100 rect at (10,10) lands at (35,35).
		GUI.DrawTexture(new Rect(satBriPos.x - sTextures.satBriSelector.width * 0.5f, satBriPos.y - sTextures.satBriSelector.height * 0.5f,
			sTextures.satBriSelector.width, sTextures.satBriSelector.height), sTextures.satBriSelector);

		//control
		DragType prevDrag = dragging;

		// A mouse-up ends any drag. A mouse-down starts one only when none is active, testing the
		// square, then the hue bar, then the alpha bar.
		if (Event.current.type == EventType.mouseUp)
		{ 
			dragging = DragType.none;
		}
		else if(dragging == DragType.none && Event.current.type == EventType.MouseDown && mainRect.Contains(Event.current.mousePosition))
		{ 
			dragging = DragType.satBri; 
		}
		else if (dragging == DragType.none && Event.current.type == EventType.MouseDown && sideBarRect.Contains(Event.current.mousePosition))
		{ 
			dragging = DragType.hue; 
		}
		else if(useAlpha && dragging == DragType.none && Event.current.type == EventType.MouseDown && alphaRect.Contains(Event.current.mousePosition))
		{
			dragging = DragType.alpha;
		}


		// When a drag begins, the pointer jumps to the real cursor, flipped from screen y-up to
		// GUI y-down (screen height 600, mouse y 100 gives 500), and the cursor is hidden. When
		// the drag ends the cursor is shown again.
		if(prevDrag == DragType.none && dragging != prevDrag)
		{
			mouseDragPos.x = Input.mousePosition.x;
			mouseDragPos.y = Screen.height - Input.mousePosition.y;
			Screen.showCursor = false;
		}
		else if(prevDrag != DragType.none && dragging != prevDrag)
		{
			Screen.showCursor = true;
		}
		// While the cursor is hidden or locked, the pointer follows the axis deltas; Mouse Y is
		// negated because GUI y grows downward.
		if(Screen.lockCursor   ||   !Screen.showCursor)
		{
			Vector3 movement = new Vector3(Input.GetAxis("Mouse X"), -Input.GetAxis("Mouse Y"), 0.0f);
			mouseDragPos += movement * magicSpeedNumber;
		}

		// Only repaint and mouse-down events write the colour; other event types leave it alone.
		if(Event.current.type == EventType.repaint || Event.current.type == EventType.MouseDown)
		{
			if(dragging == DragType.satBri)
			{
				// Pointer (60,30) in a 100x100 rect at (10,10) gives fractions 0.5 and 0.2, so
				// saturation 0.5 and brightness 0.8.
				mouseDragPos = ClampToRect(mainRect, mouseDragPos);
				satBriPos = mouseDragPos;
				satBriPos.x -= mainRect.x;
				satBriPos.y -= mainRect.y;

				satBriPos.x /= mainRect.width;
				satBriPos.y /= mainRect.height;

				_color.saturation = Mathf.Clamp01(satBriPos.x);
				_color.brightness = Mathf.Clamp01(1-satBriPos.y);
			}
		}

		//hue
		float hue = (1 - _color.hue) * sideBarRect.height + sideBarRect.y;
		Rect hueBar = new Rect(sideBarRect.x - sTextures.hueSelector.width * 0.5f, hue - sTextures.hueSelector.height * 0.5f,
			sTextures.hueSelector.width, sTextures.hueSelector.height);
		GUI.DrawTexture(hueBar, sTextures.hueSelector);
		// The second arrow sits on the right edge and is mirrored around its own centre to point
		// the other way. The GUI matrix is reset afterwards so later drawing is unaffected.
		hueBar.x = sideBarRect.x + sideBarRect.width - sTextures.hueSelector.width * 0.5f;
		GUIUtility.ScaleAroundPivot(new Vector2(-1, 1), Center(hueBar));

		GUI.DrawTexture(hueBar, sTextures.hueSelector);
		GUI.matrix = Matrix4x4.identity;

		if(Event.current.type == EventType.repaint || Event.current.type == EventType.MouseDown)
		{
			if(dragging == DragType.hue)
			{
				mouseDragPos = ClampToRect(sideBarRect, mouseDragPos);
				hue = mouseDragPos.y;
				hue -= sideBarRect.y;
				hue /= sideBarRect.height;
				// Capped just below 1, so the top of the bar yields 0.999999 rather than 1.
				_color.hue = Mathf.Clamp(1 - hue, 0f, 0.999999f);
			}
		}

		//alpha
		if(useAlpha)
		{
			// Alpha grows left to right; the arrows on the top and bottom edges reuse the hue
			// arrow rotated 90 and 270 degrees.
			float alpha = _color.alpha * alphaRect.width + alphaRect.x;
			hueBar = new Rect(alpha - sTextures.hueSelector.width * 0.5f, alphaRect.y - sTextures.hueSelector.height * 0.5f,
				sTextures.hueSelector.width, sTextures.hueSelector.height);
			GUIUtility.RotateAroundPivot(90, Center(hueBar));
			GUI.DrawTexture(hueBar, sTextures.hueSelector);
			GUI.matrix = Matrix4x4.identity;

			hueBar = new Rect(alpha - sTextures.hueSelector.width * 0.5f, alphaRect.y + alphaRect.height - sTextures.hueSelector.height * 0.5f,
				sTextures.hueSelector.width, sTextures.hueSelector.height);
			GUIUtility.RotateAroundPivot(270, Center(hueBar));
			GUI.DrawTexture(hueBar, sTextures.hueSelector);
			GUI.matrix = Matrix4x4.identity;

			if(Event.current.type == EventType.repaint || Event.current.type == EventType.MouseDown)
			{
				if(dragging == DragType.alpha)
				{
					mouseDragPos = ClampToRect(alphaRect, mouseDragPos);
					alpha = mouseDragPos.x;
					alpha -= alphaRect.x;
					alpha /= alphaRect.width;
					_color.alpha = Mathf.Clamp01(alpha);
				}
			}
		}

		//RGB text
		if(useText)
		{
			textRect = textElement.rect;

			//RGBA textboxes
			Color temp = _color.ToRGB();
			
			GUI.Box(textRect, string.Empty);
			GUI.Box(textRect, string.Empty);
			Rect textLabelRect = textRect;
			// Four equal cells for R, G, B and A, each showing the channel scaled to 0–255 with no
			// decimals, tinted red, green, blue and white.
			textLabelRect.width /= 4.0f;
			GUI.color = new Color(1, 0.3f, 0.3f, 1);
			GUI.Box(textLabelRect, (temp.r * 255).ToString("F0"));
			textLabelRect.x += textLabelRect.width;
			GUI.color = new Color(0.3f, 1, 0.3f, 1);
			GUI.Box(textLabelRect, (temp.g * 255).ToString("F0"));
			textLabelRect.x += textLabelRect.width;
			GUI.color = new Color(0.5f, 0.5f, 1, 1);
			GUI.Box(textLabelRect, (temp.b * 255).ToString("F0"));
			textLabelRect.x += textLabelRect.width;
			GUI.color = Color.white;
			GUI.Box(textLabelRect, (temp.a * 255).ToString("F0"));
		}

		if(useColorOptions)
		{
			//colorOptions generator
			Rect paletteRect = paletteElement.rect;
			// Page buttons are squares as tall as the palette; swatches are half that size, two
			// per column.
			float buttonSize = paletteRect.height;

			Rect palettePrevButtonRect = paletteRect;
			palettePrevButtonRect.width = buttonSize;
			Rect paletteNextButtonRect = palettePrevButtonRect;
			paletteNextButtonRect.x = paletteRect.x + paletteRect.width - buttonSize;

			float paletteHoldingWidth = paletteRect.width - (palettePrevButtonRect.width + paletteNextButtonRect.width);
			// Width between the buttons is trimmed to whole button widths and the leftover split
			// on both sides. A palette 300 wide and 40 high leaves 220, trimmed to 200 with 10
			// each side, giving 10 swatch columns and a page of 20 colours.
			float widthOffset = paletteHoldingWidth % buttonSize;
			Rect paletteHoldingRect = paletteRect;
			paletteHoldingRect.width = paletteHoldingWidth - widthOffset;
			paletteHoldingRect.x += buttonSize + (widthOffset / 2f); 
			int colorAmount = Mathf.RoundToInt(paletteHoldingRect.width / (buttonSize / 2));

			// Previous is disabled on the first page and reuses the arrow texture mirrored; both
			// arrows are skipped when arrowStyle or arrowTexture is missing.
			GUI.enabled = paletteIndex != 0;
			GUIUtility.ScaleAroundPivot(new Vector2(-1, 1), Math.Center(palettePrevButtonRect));
			if(arrowStyle != null && arrowTexture != null && GUI.Button(Math.ShrinkRect(palettePrevButtonRect, 1), arrowTexture, arrowStyle))
			{
				paletteIndex = Mathf.Max(0, paletteIndex - colorAmount * 2);
			}
			GUI.matrix = Matrix4x4.identity;
			// Next stays enabled while entries remain beyond the current page.
			GUI.enabled = (paletteIndex + colorAmount * 2) < colorOptions.Count;
			if(arrowStyle != null && arrowTexture != null && GUI.Button(Math.ShrinkRect(paletteNextButtonRect, 1), arrowTexture, arrowStyle))
			{
				// Jumps one page but not past the start of the last partial page: 45 colours with
				// pages of 20 cap the index at 40.
				paletteIndex = Mathf.Min(paletteIndex + colorAmount * 2, Mathf.Max(colorOptions.Count - (colorOptions.Count % (colorAmount * 2)), 0));
			}
			GUI.enabled = true;

			float colorItemAllowed = 0;
			buttonSize /= 2f;

			Rect colorItemRect = paletteHoldingRect;
			colorItemRect.width = buttonSize;
			colorItemRect.height = buttonSize;

			
			// Even-numbered items go on the upper row and odd ones on the lower row, advancing a
			// column every two. The list is read from its end, so the last colour appears first.
			for(int i = paletteIndex; i < Mathf.Min(paletteIndex + colorAmount * 2, colorOptions.Count); i++)
			{
				colorItemRect.y = paletteHoldingRect.y + (colorItemAllowed % 2 > 0 ? buttonSize : 0);
				colorItemRect.x = paletteHoldingRect.x + (int)colorItemAllowed / 2 * buttonSize;
				GUI.color = colorOptions[(colorOptions.Count - 1) - i];
				Rect colorItemDrawRect = Math.ShrinkRect(colorItemRect, 2);
				GUI.DrawTexture(colorItemDrawRect, sTextures.blank);
				// An invisible button over each swatch replaces _color with that entry.
				if(GUI.Button(colorItemDrawRect, string.Empty, GUIStyle.none))
				{
					_color = new HSBAColor(colorOptions[(colorOptions.Count - 1) - i]);
				}
				colorItemAllowed++;
			}
		}

		// Resets the tint so the caller's later GUI drawing isn't coloured by the last swatch or
		// channel tint.
		GUI.color = Color.white;
	}
}
