/*
 * A PaintCommand whose blend erases the mask: each brush pixel lowers the target pixel's alpha by
 * the brush's alpha.
 */
using UnityEngine;

public class MaskPaintCommand : PaintCommand {

	public MaskPaintCommand(Texture2D target, Texture2D brush, Vector2 targetUV)
		: base(target, brush, targetUV) {}

	public MaskPaintCommand(Texture2D target, Texture2D brush, Vector2 targetUV, float brushRotation)
		: base(target, brush, targetUV, brushRotation) { }

	public MaskPaintCommand(Texture2D target, Texture2D brush, Vector2 targetUV, Vector2 brushScale)
		: base(target, brush, targetUV, brushScale) { }

	public MaskPaintCommand(Texture2D target, Texture2D brush, Vector2 targetUV, Vector2 brushScale, float brushRotation)
		: base(target, brush, targetUV, brushScale, brushRotation) { }

	/// <summary>
	/// The colour channels are kept. For example, a mask alpha of 1 under a brush alpha of 0.3
	/// becomes 0.7.
	/// </summary>
	protected override Color Blend(Color orig, Color over) {
		orig.a -= over.a;
		return orig;
	}
}
