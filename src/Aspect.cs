/*
 * Converts a pixel rect laid out in one context rect into another context rect, such as a resized
 * screen. ConvertRectToNewContext drives the flow. GetScaleMultiplier picks width and height
 * factors from AspectSettings. GetAnchorPointOffset moves the rect so its anchor keeps the same
 * relative spot in the context. ScaleAroundAnchor then resizes the rect without moving that
 * anchor, and every step reads the same anchor.anchorPoint.
 */
using UnityEngine;

[System.Serializable]
public class AnchorSettings
{
	public PivotType anchorType = PivotType.fixedAlign;
	/// <summary>
	/// Normalized position inside the rect, where (0,0) is the rect's x,y corner and (1,1) the
	/// opposite corner; the default is the center.
	/// </summary>
	public Vector2 anchorPoint = new Vector2(.5f, .5f);
}

[System.Serializable]
public class AspectSettings
{
	public AspectType aspectType;
	public float scalePercentage = 1f;
	/// <summary>
	/// Multiplies each computed factor only while Aspect.scaleWithDPI is true; otherwise it is
	/// ignored.
	/// </summary>
	[HideInInspector]
	public float dpiFactor = 1f;
}

[System.Serializable]
public class Aspect
{
	public AnchorSettings anchor = new AnchorSettings();
	public AspectSettings aspect = new AspectSettings();
	public bool scaleWithDPI = false;

	/// <summary>
	/// Maps a point to coordinates relative to bbx, so bbx's corner becomes (0,0) and its far
	/// corner (1,1); TransformFromRect is the inverse.
	/// </summary>
	public static Vector2 TransformToRect(Vector2 vec, Rect bbx)
	{
		return new Vector2((vec.x - bbx.x) / bbx.width, (vec.y - bbx.y) / bbx.height);
	}
	public static Vector2 TransformFromRect(Vector2 vec, Rect bbx)
	{
		return new Vector2(bbx.x + (vec.x * bbx.width), bbx.y + (vec.y * bbx.height));
	}

	/// <summary>
	/// Example: oldPixelRect (100,100,200,100) with anchor (.5,.5) gives a start of (200,150). In
	/// oldContext (0,0,800,600) that is (.25,.25), and in newContext (0,0,1600,1200) it is
	/// (400,300), so the offset is (200,150).
	/// </summary>
	public Vector2 GetAnchorPointOffset(Rect oldPixelRect, Rect oldContext, Rect newContext)
	{
		Vector2 startAnchorPosition = TransformFromRect(anchor.anchorPoint, oldPixelRect);
		Vector2 convAnchorPoint = TransformToRect(startAnchorPosition, oldContext);
        
		convAnchorPoint = TransformFromRect(convAnchorPoint, newContext);
		return convAnchorPoint - startAnchorPosition;
	}

	/// <summary>
	/// Each axis factor is (1 + scalePercentage) raised to log2 of the context size ratio. A
	/// scalePercentage of 1 therefore scales linearly, so a doubled width gives 2, while 0.5 gives
	/// 1.5 for a doubled width. An unmatched type leaves (1,1).
	/// </summary>
	private Vector2 GetScaleMultiplier(AspectType type, Rect oldPixelRect, Rect oldContext, Rect newContext)
	{
		Vector2 multiplier = new Vector2(1, 1);
        float oldAspectRatio = oldPixelRect.width / oldPixelRect.height;

        switch (type)
        {
            case AspectType.scaleWithResolution: // baseline
                multiplier.x = Mathf.Pow(1 + aspect.scalePercentage, Mathf.Log(newContext.width / oldContext.width, 2)) * (scaleWithDPI ? aspect.dpiFactor : 1);
                multiplier.y = Mathf.Pow(1 + aspect.scalePercentage, Mathf.Log(newContext.height / oldContext.height, 2)) * (scaleWithDPI ? aspect.dpiFactor : 1);
            break;
            case AspectType.keepPixelSize: // 2X and 3.6 max baseline
                multiplier.x *= scaleWithDPI ? aspect.dpiFactor : 1;
                multiplier.y *= scaleWithDPI ? aspect.dpiFactor : 1;
            break;
            case AspectType.scaleWidth: // proportional to width
                multiplier.x = Mathf.Pow(1 + aspect.scalePercentage, Mathf.Log(newContext.width / oldContext.width, 2)) * (scaleWithDPI ? aspect.dpiFactor : 1);
                // This reduces to multiplier.x, so height follows width and the rect keeps its
                // aspect ratio; the scaleHeight branch mirrors it.
                multiplier.y = oldPixelRect.width * multiplier.x / oldAspectRatio / oldPixelRect.height;
			break;
			case AspectType.scaleHeight: // proportional to height
                multiplier.y = Mathf.Pow(1 + aspect.scalePercentage, Mathf.Log(newContext.height / oldContext.height, 2)) * (scaleWithDPI ? aspect.dpiFactor : 1);
                multiplier.x = oldPixelRect.height * multiplier.y * oldAspectRatio / oldPixelRect.width;
			break;
            case AspectType.scaleHeightOnly: // for vertically-rotated 16X9 resolutions where width should stay the same
            multiplier.y = Mathf.Pow(1 + aspect.scalePercentage, Mathf.Log(newContext.height / oldContext.height, 2)) * (scaleWithDPI ? aspect.dpiFactor : 1);
            break;
            case AspectType.scaleWidthOnly: // for vertically-rotated 16X9 resolutions where height should stay the same
            multiplier.x = Mathf.Pow(1 + aspect.scalePercentage, Mathf.Log(newContext.width / oldContext.width, 2)) * (scaleWithDPI ? aspect.dpiFactor : 1);
            break;
            case AspectType.scaleSmart: // proportional to height if new aspect ratio is smaller than the old, width otherwise
                // A narrower new context scales by height and any other scales by width, with the
                // second axis following so both share one factor.
                float aspect2 = newContext.width / newContext.height;
                if (aspect2 < oldAspectRatio)
                {
                    multiplier.y = Mathf.Pow(1 + aspect.scalePercentage, Mathf.Log(newContext.height / oldContext.height, 2)) * (scaleWithDPI ? aspect.dpiFactor : 1);
                    multiplier.x = oldPixelRect.height * multiplier.y * oldAspectRatio / oldPixelRect.width;
                }
                else
                {
                    multiplier.x = Mathf.Pow(1 + aspect.scalePercentage, Mathf.Log(newContext.width / oldContext.width, 2)) * (scaleWithDPI ? aspect.dpiFactor : 1);
                    multiplier.y = oldPixelRect.width * multiplier.x / oldAspectRatio / oldPixelRect.height;
                }
            break;
		}
		
		return multiplier;
	}

	// scales a rect around the given anchor point
	public Rect ScaleAroundAnchor(Rect r, Vector2 scale)
	{
		// Shifts the origin by the anchor's share of the growth so the anchor point stays put. For
		// example, x 0, width 100, anchor .5 and scale 2 give x -50 and width 200, keeping the
		// center at 50.
		r.x -= anchor.anchorPoint.x * (r.width * (scale.x - 1));
		r.y -= anchor.anchorPoint.y * (r.height * (scale.y - 1));
		r.width *= scale.x;
		r.height *= scale.y;
		return r;
	}

	/// <summary>
	/// Translates r so its anchor point lands on screenPos; the size is unchanged.
	/// </summary>
	public Rect MoveToPoint(Rect r, Vector2 screenPos)
	{
		Vector2 anchorWorldPos = TransformFromRect(anchor.anchorPoint, r);
		Vector2 dif = screenPos - anchorWorldPos;
		r.x += dif.x;
		r.y += dif.y;
		return r;
	}

	public Rect ConvertRectToNewContext(Rect oldPixelRect, Rect oldContext, Rect newContext)
	{
		Rect finalRect = oldPixelRect;
        Vector2 scale = GetScaleMultiplier(aspect.aspectType, oldPixelRect, oldContext, newContext);
        Vector2 anchorPointOffset = GetAnchorPointOffset(oldPixelRect, oldContext, newContext);
		finalRect.x += anchorPointOffset.x;
		finalRect.y += anchorPointOffset.y;
		// Scaling after the move keeps the moved anchor fixed; both the offset and the scale were
		// computed from the unmoved rect.
		finalRect = ScaleAroundAnchor(finalRect, scale);
		return finalRect;
	}
}
