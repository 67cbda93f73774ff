/// <summary>
/// Two orientations; Horizontal is 0, the default value of the enum.
/// </summary>
public enum PosterOrientation
{
	Horizontal,
	Vertical
}
