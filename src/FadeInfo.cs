/// <summary>
/// Holds a fade's target value and duration plus an optional easing curve; Ease maps progress t
/// through that curve, or returns t unchanged when no EasingFunction is set, as in a
/// default-constructed struct.
/// </summary>
public struct FadeInfo
{
    // Members
    // -------
    public float targetValue, duration;

    private EasingFunction easing;

    // Constructors
    // ------------
    public FadeInfo(float targetValue, float duration) : this(targetValue, duration, EasingType.none) { }

    public FadeInfo(float targetValue, float duration, EasingType easingType) : this(targetValue, duration, EasingFunction.Create(easingType)) { }

    public FadeInfo(float targetValue, float duration, EasingFunction easing)
    {
        this.targetValue = targetValue;
        this.duration = duration;
        this.easing = easing;
    }

    // Methods
    // -------
    public float Ease(float t)
    {
        return easing == null ? t : easing.Ease(t);
    }
}
