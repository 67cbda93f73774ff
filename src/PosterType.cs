// A Blueprint poster shows the robot with the blueprint shader settings.
public enum PosterType
{
	Normal,
	Blueprint
}
