/// <summary>
/// Adds the counter's score, as read at trigger time, to the scoring component.
/// </summary>
public class TE_AddTargetBuildingHealthScore : TriggeredEvent
{
    public AddScoreBasedOnTargetBuildingHealth scorecounter;
    public Scoring scoring;

    public override void Trigger()
    {
        scoring.AddScore(scorecounter.score);
    }
}
