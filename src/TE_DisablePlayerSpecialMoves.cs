/*
 * Subscribes to the player positioning event while enabled and drops that subscription on the
 * first such event. The body of its Trigger method is empty.
 */
using UnityEngine;

public class TE_DisablePlayerSpecialMoves : TriggeredEvent
{
    void OnEnable()
    {
        GameEvents.onPlayerPositioned.Subscribe(OnPlayerPositioned);
    }

    void OnDisable()
    {
        GameEvents.onPlayerPositioned.Unsubscribe(OnPlayerPositioned);
    }

    void OnPlayerPositioned(GameObject playerObject)
    {
        GameEvents.onPlayerPositioned.Unsubscribe(OnPlayerPositioned);
    }

    public override void Trigger()
    {
    }
}
