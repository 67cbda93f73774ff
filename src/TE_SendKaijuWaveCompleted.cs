/// <summary>
/// Raises the survival-wave-completed game event each time it is triggered.
/// </summary>
public class TE_SendKaijuWaveCompleted : TriggeredEvent
{
    public override void Trigger()
    {
        GameEvents.OnSurvivalWaveCompleted();
    }
}
