/// <summary>
/// Tells the building assignment manager to assign targets when triggered.
/// </summary>
public class TE_AssignTargetBuildings : TriggeredEvent
{
    public TargetBuildingAssignmentManager buildingAssignmentManager;

    public override void Trigger()
    {
        buildingAssignmentManager.AssignTargets();
    }
}
