/*
 * Hands out spawn poses from the group's direct children, collected once in Awake. It cycles
 * through them without repeats until all are used, then refills. Callers can ask for a point
 * outside the main camera's view, with a fallback to any free point when none qualifies. Editor
 * gizmos mark each child with a body, a head and facing lines.
 */
using System.Collections.Generic;

using UnityEngine;

public class NewSpawnGroup : MonoBehaviour
{
    /// <summary>
    /// Filled once at Awake, so children added or removed later are not picked up.
    /// </summary>
    private List<Transform> _points = new List<Transform>();
    /// <summary>
    /// Points not yet handed out in the current cycle; null until the first request.
    /// </summary>
    private List<Transform> _freePoints;
    private Camera _cam;

    public Icon icon;

    public Color color;
    public float gizmoScale = 1f;

    public List<Transform> points
    {
        get
        {
            return _points;
        }
    }

    /// <summary>
    /// Camera.main is cached on first use, and Unity's null check makes it look the camera up again
    /// if the cached one was destroyed.
    /// </summary>
    private Camera cam
    {
        get
        {
            if (_cam == null)
            {
                _cam = Camera.main;
            }
            return _cam;
        }
    }

    public SpawnPoint GetFreePosition()
    {
        return GetFreePosition(false);
    }

    public SpawnPoint GetFreePosition(bool outsideCamera)
    {
        // Refresh list if we're out of points
        if (_freePoints == null || _freePoints.Count == 0)
        {
            // Example: with four points that have all been handed out, the next call rebuilds this
            // list with all four.
            _freePoints = new List<Transform>();
            foreach (var point in _points)
            {
                _freePoints.Add(point);
            }
        }
        // Return a free point picked at random, and remove it from the list
        if (outsideCamera)
        {
            var tempList = new List<Transform>();
            foreach (var point in _freePoints)
            {
                var vp = cam.WorldToViewportPoint(point.position);
                // Viewport coordinates run from 0 to 1 across the view, and a negative z means the
                // point is behind the camera, so either case counts as unseen.
                if (vp.x < 0f || vp.x > 1f || vp.y < 0f || vp.y > 1f || vp.z < 0f)
                {
                    // outside camera
                    tempList.Add(point);
                }
            }
            if (tempList.Count > 0)
            {
                // The chosen point is also removed from the free list so it is not given out
                // again before the refill.
                var picked = tempList.PickRandomAndRemove();
                _freePoints.Remove(picked);
                return new SpawnPoint(picked);
            }
        }
        // Also used when every free point is visible, so an outside-camera request can still
        // return a visible point.
        return new SpawnPoint(_freePoints.PickRandomAndRemove());
    }

    void Awake()
    {
        GetPoints();
    }

    void GetPoints()
    {
        foreach (Transform child in transform)
        {
            _points.Add(child);
        }
    }

    void OnDrawGizmosSelected()
    {
        DrawGizmos(color);
    }

    void OnDrawGizmos()
    {
        // Unselected groups draw at 60% of the configured alpha, so 1 becomes 0.6.
        var newColor = new Color(color.r, color.g, color.b, color.a * 0.6f);
        DrawGizmos(newColor);
    }

    void DrawGizmos(Color c)
    {
        foreach (Transform t in transform)
        {
            if (t != null)
            {
                Gizmos.color = new Color(1f, 1f, 1f, c.a);
                var arrowStart = t.position + Vector3.up * 1.3f * gizmoScale + t.right * 0.1f * gizmoScale + t.forward * 0.2f * gizmoScale;
                Gizmos.DrawLine(arrowStart, arrowStart + t.forward * 0.5f * gizmoScale);
                arrowStart -= t.right * 0.2f * gizmoScale;
                Gizmos.DrawLine(arrowStart, arrowStart + t.forward * 0.5f * gizmoScale);

                Gizmos.color = c;
                Gizmos.DrawSphere(t.position + Vector3.up * 0.5f * gizmoScale, 0.5f * gizmoScale);
                Gizmos.DrawSphere(t.position + Vector3.up * 1.3f * gizmoScale, 0.3f * gizmoScale);
            }
        }
    }

    public enum Icon { travelLayer_1, travelLayer_2, travelLayer_3, travelLayer_4, travelLayer_5, travelLayer_6 }
}
