/*
 * Watches death events and starts the matching game-over phase. The player's entity comes from the
 * positioning event, and the building manager is fetched in Start from the object tagged
 * "Managers".
 */
using UnityEngine;

public class MonitorGameOverPhase : MonoBehaviour
{
    private Entity playerEntity;
    private TargetBuildingAssignmentManager buildingManager;
    public LevelPhase playerDeadPhase, buildingDestroyedPhase;

    private void Start()
    {
        buildingManager = Hierarchy.GetComponentWithTag<TargetBuildingAssignmentManager>("Managers");
    }

    private void OnEnable()
    {
        GameEvents.onPlayerPositioned.Subscribe(OnPlayerPositioned);
        GameEvents.onDeath.Subscribe(OnDeath);
    }

    private void OnDisable()
    {
        GameEvents.onPlayerPositioned.Unsubscribe(OnPlayerPositioned);
        GameEvents.onDeath.Unsubscribe(OnDeath);
    }

    private void OnPlayerPositioned(GameObject playerObject)
    {
        playerEntity = playerObject.GetComponentInChildren<Entity>();
    }

    private void OnDeath(DamageInfo damageInfo)
    {
        var victimEntity = damageInfo.victim;
        // playerEntity stays null until the player has been positioned, so deaths before that
        // never match here.
        if (victimEntity == playerEntity)
        {
            GameEvents.OnPlayerDied(victimEntity);
            playerDeadPhase.ActivatePhase(this);
        }
        // Checked independently of the player test, so one death can raise both events if the
        // entity qualifies for both.
        if (buildingManager.IsCriticalBuilding(victimEntity))
        {
            GameEvents.OnMissionBuildingDestroyed(victimEntity);
            // The building phase starts only when every level target building reports dead. For
            // example, with three targets it is the third destruction that triggers it.
            if (buildingManager.levelTargetBuildings.TrueForAll(b => b.GetComponentInChildren<HealthStatus>().dead))
                buildingDestroyedPhase.ActivatePhase(this);
        }
    }
}
