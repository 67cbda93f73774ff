/// <summary>
/// An empty type with no fields, methods or base class.
/// </summary>
public class DodgeSceneEvent
{
}
