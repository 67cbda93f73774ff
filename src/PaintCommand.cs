using System;
using UnityEngine;

/// <summary>
/// Stamps a brush texture onto a target texture centred at a UV, and keeps a full copy of the
/// target for Undo.
/// </summary>
public class PaintCommand {

	//Rotation = radians
	public PaintCommand (Texture2D target, Texture2D brush, Vector2 targetUV) : this(target, brush, targetUV, Vector2.one, 0f) {
	}
	
	public PaintCommand (Texture2D target, Texture2D brush, Vector2 targetUV, float brushRotation) : this(target, brush, targetUV, Vector2.one, brushRotation) {
	}
	
	public PaintCommand (Texture2D target, Texture2D brush, Vector2 targetUV, Vector2 brushScale) : this(target, brush, targetUV, brushScale, 0f) {
	}
	public PaintCommand (Texture2D target, Texture2D brush, Vector2 targetUV, Vector2 brushScale, float brushRotation){
		this.target = target;
		this.brush = brush;
		this.brushRotation = brushRotation;

		//texture read-write settings, Wrap Mode, etc doesn't matter, as we use our custom algorithm anyway...
		this.targetRect = new IntRect (0, 0, target.width, target.height);
		
		float width = Mathf.Abs(brush.width * brushScale.x);
		float height = Mathf.Abs(brush.height * brushScale.y);
		// Top-left corner of the brush in pixels, so the brush is centred on the UV. For UV 0.5 on
		// 128 px with a 32 px brush: 64 - 16 = 48.
		int x = Mathf.RoundToInt (targetUV.x * target.width - 0.5f * width);
		int y = Mathf.RoundToInt (targetUV.y * target.height - 0.5f * height);
		this.brushRect = new IntRect (x, y, Mathf.RoundToInt(width), Mathf.RoundToInt(height));
	}

	protected Texture2D target {get; private set;}
	protected Texture2D brush {get; private set;}
	protected float brushRotation {get; private set;}
	protected Color[] undoData {get; private set;}	//The old pixels before we did a drawing command
	protected IntRect targetRect {get; private set;}
	protected IntRect brushRect {get; private set;}

	public void Execute(){
		Color[] targetCols = target.GetPixels ();
		Color[] brushCols = new Color[Mathf.Abs(brushRect.width * brushRect.height)];
		// The whole texture is copied, so Undo restores every pixel, including ones painted since
		// by other commands.
		this.undoData = (Color[])targetCols.Clone ();	//For simple calculations, we just make one undo-array for the whole target texture, thus, computations of undo/redos are pretty straigt-forward

		float fullRotation = brushRotation * Mathf.Rad2Deg;
		Vector2 center = Vector2.one * 0.5f;
		// Quaternion.Euler takes degrees, so brushRotation is converted from radians to degrees.
		Quaternion brushRot = Quaternion.Euler (0f, 0f, fullRotation);

		for (int yB = 0; yB < brushRect.height; yB++)
			for (int xB = 0; xB < brushRect.width; xB++) {
				//Get our Brush Pixel
				Vector2 interp_brush = new Vector2(xB/(float)brushRect.width, yB/(float)brushRect.height);	//Get our pixel UV (We get our Interpolators here - will equal pixel after we multiply by texture size)
				interp_brush -= center;
				interp_brush = brushRot * interp_brush;
				interp_brush += center;
				Color lum = brush.GetPixelBilinear(interp_brush.x, interp_brush.y);	//Luminator (Prefix) - should eventually be set in shader!
				
				//Get our target UV
				int i = GetIndex(brushRect.x + xB, brushRect.y + yB, target.width, target.height, target.wrapMode);
				Color targetCol = targetCols[i];
				undoData[i] = targetCol;	//Before we finally erase the color from the target, save it for undo stuff
				// brushCols is laid out row by row in brush space, which matches the order
				// target.SetPixels expects for brushRect.
				int iB = GetIndex(xB, yB, brushRect.width, brushRect.height, brush.wrapMode);
				brushCols[iB] = Blend(targetCol, lum);		//Calculate our new pixel
			}
		
		//Commit our painting!
		SetPixels (brushRect, brushCols);
	}
	
	public void Undo(){
		//Paint the previous color from the previous state onto the affected pixels
		SetPixels (targetRect, undoData);
	}
	
	protected void SetPixels(IntRect area, Color[] cols){
		SetPixels (area, cols, 0, 0);
	}

	/// <summary>
	/// The offsets pick which neighbouring copy of the texture the area is clipped against. (0,0)
	/// is the texture itself.
	/// </summary>
	protected void SetPixels(IntRect area, Color[] cols, int uOffset, int vOffset)
	{
		IntRect colsArea = new IntRect (this.targetRect);
		colsArea.x += uOffset * colsArea.width; colsArea.y += vOffset * colsArea.height;

		// Clips the edit to the texture tile chosen by the offsets. Nothing is written if they do
		// not overlap.
		IntRect? union = area.Union (new IntRect[]{colsArea});
		if (!union.HasValue)	//We dont actually do anything, as the edit is fully off-texture (even our wrap-mode dont help)
			return; 
		IntRect wrappedArea = union.Value;
		
		if (area != wrappedArea) {
			//First, save all our edits away for an edit on opposite side (left edit put on right side, as well as vertical edit) --> If we paint on the edge with a brush cutting off the edge, the outside part will be painted on the INSIDE
			if (target.wrapMode == TextureWrapMode.Repeat && uOffset == 0 && vOffset == 0) {
				SetPixels(area, cols, -1, 1);					//Upper Left corner edit going to lower right corner
				SetPixels(area, cols, 0, 1);						//Upper center edit going to lower center
				SetPixels(area, cols, +1, 1);					//Upper right edit going to lower left
				SetPixels(area, cols, +1, 0);					//Right center edit going to left center
				SetPixels(area, cols, +1, -1);					//Lower right edit going to upper left
				SetPixels(area, cols, 0, -1);						//Lower center edit going to upper center
				SetPixels(area, cols, -1, -1);					//Left lower edit going to upper right
				SetPixels(area, cols, -1, 0);						//Left center edit going to right center
			}
			//Then, crop the remainder
			cols = CropColorArray (cols, area, wrappedArea);	//Let's get rid of unecessary pixels, as we also apply this to the left-over edits
			area = wrappedArea;							//For this edit - let's paint relative to our extended edit area (+uOffset,+vOffset)
		}

		//Decentralize edit and apply it
		area.x -= uOffset * targetRect.width; area.y -= vOffset * targetRect.height;
		target.SetPixels(area.x, area.y, area.width, area.height, cols);
		// Apply uploads the whole texture each time, so one wrapped stroke can upload up to nine
		// times.
		target.Apply ();
	}

	/// <summary>
	/// Keeps, row by row, only the pixels of origRect that fall inside cropRect. cols must have the
	/// layout of origRect.
	/// </summary>
	protected static Color[] CropColorArray (Color[] cols, IntRect origRect, IntRect cropRect){
		Color[] colCrop = new Color[cropRect.width * cropRect.height];
		int a = 0, b = 0;
		for(int j = origRect.yMin; j < origRect.yMax; j++)
			for(int i = origRect.xMin; i < origRect.xMax; i++){
				if(cropRect.Contains(i, j))
					colCrop[a++] = cols[b];
				b++;
			}
		return colCrop;
	}
	
	protected virtual Color Blend(Color orig, Color over){
		Color overall = orig;
		// Caps the existing alpha so that, added to the brush alpha, it does not exceed 1.
		orig.a = Mathf.Clamp(orig.a, 0, 1-over.a);
		overall = orig * orig.a + over * (1-orig.a);
		overall.a = Mathf.Clamp01 (orig.a + over.a);
		return overall;
	}
	
	protected static int GetIndex(int x, int y, int width, int height, TextureWrapMode wrap){
		switch (wrap)
		{
		case TextureWrapMode.Repeat:
			// Repeat wraps out-of-range pixels, so -1 becomes width - 1.
			x = Math.Wrap (x, 0, width);
			y = Math.Wrap (y, 0, height);
			break;
		// Any mode other than Repeat is clamped to the edge pixel.
		default:
		case TextureWrapMode.Clamp:
			x = Mathf.Clamp(x, 0, width - 1);
			y = Mathf.Clamp(y, 0, height - 1);
			break;
		}
		
		return y * width + x;
	}

	protected static Vector2 TranslateCoordinate(Vector2 coord, Rect from, Rect to){
		return TranslateCoordinate (coord.x, coord.y, from, to);
	}

	/// <summary>
	/// Maps a point given relative to rect from into coordinates relative to rect to. For x 0.5 in
	/// from (0,0,100,..) and to (50,0,100,..): 50 maps to 0.
	/// </summary>
	protected static Vector2 TranslateCoordinate(float x, float y, Rect from, Rect to){
		float r = from.x + from.width * x;
		float u = from.y + from.height * y;
		float r2 = (r - to.x) / to.width;
		float u2 = (u - to.y) / to.height;
		return new Vector2 (r2, u2);
	}
}
