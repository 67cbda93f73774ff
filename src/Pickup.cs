/*
 * Base for trigger pickups. The first collider belonging to an Entity of the matching entityType
 * claims the pickup, plays the sound, raises onWasPicked, then calls the subclass hook.
 */
using UnityEngine;

public abstract class Pickup : MonoBehaviour
{
    public enum Type
    {
        Health = 0,
        PowerMove = 1,
    }

    protected bool wasPicked { get; private set; }
    public EntityType entityType;
    public AudioAsset pickupSound;
    
    public EventInfo<Entity> onWasPicked = new EventInfo<Entity>();

    protected abstract void OnWasPicked(Entity picker);

    void OnTriggerEnter(Collider /* UnityEngine.Collider */ other)
    {
        // Latched once picked, so later or overlapping triggers do nothing.
        if (wasPicked)
            return;
        // Searches parents, so a child collider of the entity also counts.
        var typeComponent = Hierarchy.GetComponentInParents<Entity>(other.transform);
        if (typeComponent == null)
            return;

        if (typeComponent.type == this.entityType)
        {
            this.wasPicked = true;
            AudioPlayer.Blast(this.pickupSound);
            this.onWasPicked.Invoke(typeComponent);
            OnWasPicked(typeComponent);
        }
    }
}
