/*
 * Turns a cubic Bezier from (0,0) to (1,1) into an easing curve. EasingFunction.Ease passes an
 * input x to Bez2D, which finds the curve parameter t whose x matches and returns the curve's y
 * there. Create hands out shared static instances for the named easing types.
 */
using UnityEngine;

internal class Bez2D
{
    private float A, B, C, D, E, F, G, H;

    public static float bezierLengthPrecision = 100;
    public static int refinementIterations = 5;
    public static float veryLargeNumber = 10000000;
    public Bez2D(Vector2 controlPoint1, Vector2 controlPoint2) : this(new Vector2(0,0), new Vector2(1,1), controlPoint1, controlPoint2) { }
    public Bez2D(Vector2 start, Vector2 end, Vector2 controlPoint1, Vector2 controlPoint2)
    {
        Init(start, end, controlPoint1, controlPoint2);
    }

    private void Init(Vector2 start, Vector2 end, Vector2 controlPoint1, Vector2 controlPoint2)
    {
        float p1x = start.x, p1y = start.y,
              p2x = controlPoint1.x, p2y = controlPoint1.y,
              p3x = controlPoint2.x, p3y = controlPoint2.y,
              p4x = end.x, p4y = end.y;

        // Power-basis coefficients of the cubic Bezier, so x(t) = A t³ + B t² + C t + D, and y(t)
        // is built the same way from E to H.
        A = p4x - 3f * p3x + 3f * p2x - p1x;
        B = 3f * p3x - 6f * p2x + 3f * p1x;
        C = 3 * p2x - 3 * p1x;
        D = p1x;

        E = p4y - 3f * p3y + 3f * p2y - p1y;
        F = 3f * p3y - 6f * p2y + 3f * p1y;
        G = 3 * p2y - 3 * p1y;
        H = p1y;
    }

    public float BezierFunction(float x)
    {
        // Newton iteration on x(t) = x, starting at t = x. slopeFromT already returns 1 / (dx/dt),
        // so the step multiplies rather than divides. Clamping the slope and t keeps steps bounded
        // and t on the curve.
        float t = x;
        for (int i = 0; i < refinementIterations; ++i)
        {
            float xFromCurve = xFromT(t);
            float dSlope = slopeFromT(t);

            dSlope = Mathf.Clamp(dSlope, -veryLargeNumber, veryLargeNumber);

            t -= (xFromCurve - x) * (dSlope);
            t = Mathf.Clamp(t, 0, 1);
        }

        // For easeInOut with x .5, x(.5) is exactly .5, so t stays .5 and the result is .5.
        return yFromT(t);
    }
    public float slopeFromT(float t)
    {
        return 1.0f / (3.0f*A*t*t + 2.0f*B*t + C);
    }
    public float xFromT(float t)
    {
        return A * (t * t * t) + B * (t * t) + C * t + D;

    }
    public float yFromT(float t)
    {
        return E * (t * t * t) + F * (t * t) + G * t + H;
    }
}

public class EasingFunction
{
    public static readonly EasingFunction easeOut = new EasingFunction(new Vector2(.4f, .9f), new Vector2(.5f, .9f));
    public static readonly EasingFunction easeIn = new EasingFunction(new Vector2(.9f, .4f), new Vector2(.9f, .5f));
    public static readonly EasingFunction easeInOut = new EasingFunction(new Vector2(.42f, 0), new Vector2(.58f, 1));
    public static readonly EasingFunction easeInOutMild = new EasingFunction(new Vector2(.1f, 00), new Vector2(.9f, 1));
    private Bez2D curve;
    public EasingFunction(Vector2 control1, Vector2 control2)
    {
        curve = new Bez2D(control1, control2);

    }

    public float Ease(float val)
    {
        return curve.BezierFunction(val);
    }

    public static EasingFunction Create(EasingType type)
    {
        switch (type)
        {
            case EasingType.easeIn:
                return easeIn;
            case EasingType.easeOut:
                return easeOut;
            case EasingType.easeInOut:
                return easeInOut;
            case EasingType.easeInOutMild:
                return easeInOutMild;
        }
        // Any type not listed yields null rather than a default curve.
        return null;
    }
}
