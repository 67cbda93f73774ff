/// <summary>
/// Destroy environment - AI Behaviour group - Behaviour to attack environment.
/// </summary>
public class AI_BG_DestroyEnvironment : AI_BehaviourGroup
{
}
