/*
 * Base for reactions to a Pickup on this object or its children; it subscribes to onWasPicked only
 * while enabled.
 */
using UnityEngine;


public abstract class PickupResult : MonoBehaviour
{
    private Pickup _pickup;
    private Pickup pickup
    {
        get
        {
            // Found lazily and cached on first access.
            return _pickup = _pickup ?? GetComponentInChildren<Pickup>();
        }
    }

    void OnEnable()
    {
        pickup.onWasPicked.Subscribe(OnWasPicked);
    }

    void OnDisable()
    {
        pickup.onWasPicked.Unsubscribe(OnWasPicked);
    }

    protected abstract void OnWasPicked(Entity picker);
}
