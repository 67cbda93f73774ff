/*
 * Draws the patrol loop in the scene view as magenta lines between consecutive waypoints.
 */
using UnityEngine;

public class PatrolRoute : MonoBehaviour
{
    public Transform[] waypoints;

    protected void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;

        for (var i = 0; i < this.waypoints.Length; i++)
        {
            var from = this.waypoints[i]               .position;
            // The modulo wraps the last waypoint back to the first, which closes the loop.
            var to   = this.waypoints[(i + 1) % this.waypoints.Length].position;
            Gizmos.DrawLine(from, to);
        }
    }
}
