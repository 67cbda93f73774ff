/*
 * Adds 20 points per unit of the linked health, rounded down, so a health of 2.55 gives 51.
 */
using UnityEngine;

public class TE_AddScoreIfBuildingAlive : TriggeredEvent
{
    const int SCORE_MODIFIER = 20;

    public HealthStatus entityHealth;
    public Scoring scoring;

    public override void Trigger()
    {
        scoring.AddScore((Mathf.FloorToInt(SCORE_MODIFIER * entityHealth.health)));
    }
}
