/// <summary>
/// LevelPhase subclass with no members of its own, relying on inherited behaviour.
/// </summary>
public class PlaceholderLevelPhase : LevelPhase
{
}
