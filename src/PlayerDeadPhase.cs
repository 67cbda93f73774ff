/// <summary>
/// MissionFailedPhase subclass that adds no members of its own.
/// </summary>
public class PlayerDeadPhase : MissionFailedPhase
{
}
