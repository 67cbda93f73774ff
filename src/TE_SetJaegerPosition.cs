/*
 * Teleports the player object to a fixed pose when triggered, and can also snap the main camera to
 * a set pose. The player object is captured from the positioning event. That event must have fired
 * while this component was enabled before Trigger is called.
 */
using UnityEngine;

public class TE_SetJaegerPosition : TriggeredEvent
{
    public Transform jaegerPosition;
    public bool repositionCamera;
    public Transform cameraPosition;
    private GameObject playerObject;

    void OnEnable()
    {
        GameEvents.onPlayerPositioned.Subscribe(OnPlayerPositioned);
    }

    void OnDisable()
    {
        GameEvents.onPlayerPositioned.Unsubscribe(OnPlayerPositioned);
    }

    void OnPlayerPositioned(GameObject player)
    {
        playerObject = player;
    }

    public override void Trigger()
    {
        playerObject.transform.position = jaegerPosition.position;
        playerObject.transform.rotation = jaegerPosition.rotation;

        // Points the look input along the new facing so that it does not keep the old direction.
        playerObject.GetComponentInChildren<FocusInput>().SetLookDirection(playerObject.transform.forward);

        // cameraPosition is only read when this flag is set.
        if (repositionCamera)
        {
            Camera.mainCamera.transform.position = cameraPosition.position;
            Camera.mainCamera.transform.forward = cameraPosition.forward;
            Camera3rdPersonRestricted cameraControl = Camera.mainCamera.GetComponentInChildren<Camera3rdPersonRestricted>();
            cameraControl.hardReset = true;
        }
    }
}
