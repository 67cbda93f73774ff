/*
 * An integer rectangle stored as a position and a size. It has edge and center properties that
 * move one side or the whole rect, half-open point tests, the overlap of several rects,
 * aspect-preserving fitting into a target, value equality and conversion to Unity's Rect.
 */
using UnityEngine;

public struct IntRect
{
    public int x, y, width, height;

    public IntRect(IntRect source) : this(source.x, source.y, source.width, source.height) { }

    public IntRect(int x, int y, int width, int height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    /// <summary>
    /// Setting a min edge moves only that edge: width is computed from the old xMax before x
    /// changes, so xMax stays put; e.g. (0,0,10,10) with xMin = 4 gives x 4, width 6. Setting a max
    /// edge changes only the size.
    /// </summary>
    public int xMin { get { return x; } set { width = xMax - value; x = value; } }
    public int xMax { get { return x + width; } set { width = value - x; } }
    public int yMin { get { return y; } set { height = yMax - value; y = value; } }
    public int yMax { get { return y + height; } set { height = value - y; } }
    public Vector2 center { get { return new Vector2(x + width * 0.5f, y + height * 0.5f); } set { x = Mathf.RoundToInt(value.x - width * 0.5f); y = Mathf.RoundToInt(value.y - height * 0.5f); } }

    public bool Contains(Vector2 p) { return Contains(p.x, p.y); }
    public bool Contains(float x, float y)
    {
        // Max edges are exclusive, so for (0,0,10,10) x = 10 is outside and x = 9.9 is inside.
        return (x >= xMin && x < xMax) && (y >= yMin && y < yMax);
    }

    /// <summary>
    /// Shrinks a copy of this rect to its overlap with each given rect in turn and returns null as
    /// soon as one does not overlap; edges that only touch count as no overlap. E.g. (0,0,10,10)
    /// with (5,-2,10,4) gives (5,0,5,2).
    /// </summary>
    public IntRect? Union(params IntRect[] rects)
    {
        IntRect intr = new IntRect(this);
        foreach (IntRect r in rects)
        {
            if (r.xMin < intr.xMax && r.xMax > intr.xMin && r.yMin < intr.yMax && r.yMax > intr.yMin)
            {
                if (r.xMin > intr.xMin && r.xMin < intr.xMax) intr.xMin = r.xMin;
                if (r.xMax > intr.xMin && r.xMax < intr.xMax) intr.xMax = r.xMax;
                if (r.yMin > intr.yMin && r.yMin < intr.yMax) intr.yMin = r.yMin;
                if (r.yMax > intr.yMin && r.yMax < intr.yMax) intr.yMax = r.yMax;
            }
            else return null;
        }
        return intr;
    }

    public static IntRect MinMaxRect(int left, int top, int right, int bottom)
    {
        return new IntRect(left, top, right - left, bottom - top);
    }

    public void Fit(IntRect tgt, ScaleMode scaleMode)
    {
        if (scaleMode == ScaleMode.StretchToFill)
        {
            x = tgt.x;
            y = tgt.y;
            width = tgt.width;
            height = tgt.height;
            return;
        }
        float txScale = (float)tgt.width / (float)width, tyScale = (float)tgt.height / (float)height;
        // ScaleToFit uses the smaller scale and ScaleAndCrop the larger, and the other axis is
        // centered. E.g. 200x100 into (0,0,400,400) gives scales 2 and 4, so ScaleToFit yields
        // (0,100,400,200) and ScaleAndCrop yields (-200,0,800,400).
        if (scaleMode == ScaleMode.ScaleToFit && txScale < tyScale || scaleMode == ScaleMode.ScaleAndCrop && txScale >= tyScale)
        {
            width = tgt.width;
            height = Mathf.RoundToInt(height * txScale);
            x = tgt.x;
            y = Mathf.RoundToInt(tgt.y + (tgt.height - height) * .5f);
        }
        else
        {
            width = Mathf.RoundToInt(width * tyScale);
            height = tgt.height;
            x = Mathf.RoundToInt(tgt.x + (tgt.width - width) * .5f);
            y = tgt.y;
        }
    }

    public void Fit(int width, int height, ScaleMode scaleMode)
    {
        Fit(new IntRect(0, 0, width, height), scaleMode);
    }

    // Util
    // ----
    public override string ToString()
    {
        return string.Format("[IntRect: x={0}, y={1}, w={2}, h={3}]", x, y, width, height);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (obj is IntRect)
            return this == ((IntRect)obj);
        return false;
    }

    // Operators
    // ---------
    public static bool operator ==(IntRect a, IntRect b)
    {
        return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
    }

    public static bool operator !=(IntRect a, IntRect b)
    {
        return !(a == b);
    }

    public static implicit operator Rect(IntRect r)
    {
        return new Rect(r.x, r.y, r.width, r.height);
    }
}
