/*
 * Turns health hits into debris and destruction marks. For each hit it starts a ray
 * raycastDistance out from this object's vertical axis, at the hit height and toward the culprit,
 * and casts it back inward. Where the ray strikes the layer mask, debris spawns and the
 * destruction mask records the ray. INITIALIZATION hits wipe the mask instead; the other calls
 * only draw debug lines.
 */
using UnityEngine;

public class ImpactDebrisOnHit : MonoBehaviour {
    private ImpactDebrisSpawner _debrisSpawner;
    private ImpactDebrisSpawner debrisSpawner {
        get {
            return _debrisSpawner ?? (_debrisSpawner = transform.GetComponentInParents<ImpactDebrisSpawner>());
        }
    }

    private DestructionMask _destructionMask;
    private DestructionMask destructionMask {
        get {
            return _destructionMask ?? (_destructionMask = transform.GetComponentInParents<DestructionMask>());
        }
    }

    public HealthStatus healthStatus;

    public LayerMask layerMask;

    public float raycastDistance = 50f;

    // cached 'transform'
    private Transform _trans;
    private Transform trans {
        get {
            if (_trans == null) {
                _trans = transform;
            }
            return _trans;
        }
    }

    /// <summary>
    /// Static, so every instance shares the one camera transform, read once from Camera.main.
    /// </summary>
    private static Transform _cameraTrans;
    private static Transform cameraTrans {
        get {
            if (_cameraTrans == null) {
                _cameraTrans = Camera.main.transform;
            }
            return _cameraTrans;
        }
    }

    /// <summary>
    /// Tied to the enable state, so a disabled instance ignores hits.
    /// </summary>
    private void OnEnable() {
        healthStatus.onHit.Subscribe(OnHit);
    }

    private void OnDisable() {
        healthStatus.onHit.Unsubscribe(OnHit);
    }

    private void OnHit(DamageInfo info) {
        if(info.type == DamageType.INITIALIZATION) {
            destructionMask.WipeMask();
            // we're not a real hit, simply reinitialize
            return;
        }

        var damagePos = info.damagePosition;

        DrawStar(damagePos);

        var targetPos = info.culprit.transform.position;

        // Takes this object's x and z with the hit's y, so the ray starts at the height where the
        // damage landed.
        var flatenedTargetPos = new Vector3(trans.position.x, damagePos.y, trans.position.z);

        // Example: with raycastDistance 50 and the culprit due east, the origin lies 50 units
        // east, and the reversed 50-unit ray ends exactly at the axis point.
        var direction = (targetPos - flatenedTargetPos).normalized * raycastDistance;

        var ray_origin = flatenedTargetPos + direction;

        Gizmos.color = Color.red;
        GizmosUtils.DebugUtils.DrawCircleXZ(trans.position, 5f, 20, 1f);

        Ray ray = new Ray(ray_origin, -direction);

        Gizmos.color = Color.yellow;
        Debug.DrawRay(ray.origin, ray.direction * raycastDistance); // for the scene view

        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, raycastDistance, layerMask.value)) {
            GizmosUtils.DebugUtils.DrawCircleXZ(hit.point, 10f, 15);
            Debug.DrawLine(ray_origin, hit.point, Color.red, 1f);

            // The spawner receives the camera-to-object distance together with the hit point and
            // normal.
            debrisSpawner.DoSpawn(hit.point, hit.normal, Vector3.Distance(cameraTrans.position, trans.position));

            destructionMask.Hit(ray);
        }
    }

    private void DrawStar(Vector3 damagePos) {
        for (int i=0; i < 10; i++) {
            var random = Random.insideUnitSphere*20f;
            var target = damagePos + random;
            Debug.DrawLine(damagePos, target, Color.red, 50f);
        }
    }

    // editor stuff
    private void OnDrawGizmosSelected() {
        Gizmos.DrawLine(trans.position, trans.position + Vector3.up * 100f);
        GizmosUtils.DrawCircleXZ(trans.position, raycastDistance);
        GizmosUtils.DrawCircleXZ(trans.position + Vector3.up * 100f, raycastDistance);
    }
}
