/// <summary>
/// Level phase that fires each eventsOnActivate entry on activation. The body of its completion
/// override is empty.
/// </summary>
public class WaitForFinalCutscenePhase : LevelPhase
{
    public TriggeredEvent[] eventsOnActivate;
    public TriggeredEvent[] eventsOnComplete;

    public override void OnActivate()
    {
        foreach (var evt in eventsOnActivate)
        {
            evt.Trigger();
        }
    }

    public override void OnCompleted()
    {
    }
}
