/*
 * Holds the navigation target an object travels to. SetTargetToSecondary moves one reusable
 * "TravelTarget" NavigationPoint to a position and targets it; the point is created on first use
 * and again if destroyed. OnDisable clears the target.
 */
using UnityEngine;

public class TravelTargeting : MonoBehaviour {
    
    Transform _trans;
    public Transform trans {
        get {
            if (_trans == null)
                _trans = transform;
            return _trans;
        }
    }
    
    protected  void OnDisable(){
        target = null;
    }

    NavigationPoint _secondaryTarget;
    INavigationEntity secondaryTarget {
        get {
            if (_secondaryTarget == null) {
                _secondaryTarget = new GameObject("TravelTarget").AddComponent<NavigationPoint>();
                _secondaryTarget.isActive = true;
            }
            return _secondaryTarget;
        }
    }

    public INavigationEntity target { get; private set; }

    public void SetTargetToSecondary(Vector3 position){
        secondaryTarget.position = position;
        SetTarget (secondaryTarget);
    }

    public void SetTarget(INavigationEntity newTarget){
        target = newTarget;
    }
    
    protected void OnDrawGizmos(){
        if(target == null)
            return;
        
        try {
            float ang = 0.5f * Time.timeSinceLevelLoad * 360f;
            Vector3 zRot = Quaternion.Euler(0,ang,0) * Vector3.forward;
            // Reading secondaryTarget here creates the point if it does not exist yet. The star
            // turns at 180 degrees per second, red for the secondary point, green otherwise.
            Gizmos.color = target == secondaryTarget ? Color.red : Color.green;
            GizmosUtils.DrawPolyStarXZ(target.position, 10f, 5, zRot);
            Gizmos.DrawLine(target.position, target.position + Vector3.up * 10f);
        } catch {}
    }
    
}
