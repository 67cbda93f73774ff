/*
 * Editor-configured group of spawn points kept in a serialized list. It hands out random points
 * without repeats until all are used, then refills from the full list. It also provides a label, a
 * gizmo colour and gizmos for each point.
 */
using System.Collections.Generic;

using UnityEngine;

[AddComponentMenu("Waves and Spawning/Spawn Group")]
public class SpawnGroup : MonoBehaviour
{
    [HideInInspector]
    public List<Transform> _points;
    private List<Transform> _freePoints;

    [HideInInspector]
    public bool foldout;

    [HideInInspector]
    public Color color;

    public List<Transform> points
    {
        get
        {
            // The list is created on first access, so this property never returns null.
            if (_points == null)
            {
                _points = new List<Transform>();
            }
            return _points;
        }
    }

    public SpawnPoint GetFreePosition()
    {
        // Refresh list if we're out of points
        if (_freePoints == null || _freePoints.Count == 0)
        {
            // Example: with three points, three calls give three distinct points, and the fourth
            // call refills the list and starts a new cycle.
            _freePoints = new List<Transform>();
            foreach (var point in _points)
            {
                _freePoints.Add(point);
            }
        }
        // Return a free point picked at random, and remove it from the list
        return new SpawnPoint(_freePoints.PickRandomAndRemove());
    }

    public string label
    {
        get
        {
            // Returns "?" when the game object reference compares as null.
            return (gameObject != null) ? gameObject.name : "?";
        }
    }

    public void Init()
    {
        // Supplies a default gizmo colour, with each channel given as a value over 256.
        Init(new Color(207f / 256f, 132f / 256f, 15f / 256f));
    }

    public void Init(Color color)
    {
        this.color = color;
    }

    void OnDrawGizmos()
    {
        if (points != null)
        {
            foreach (Transform t in points)
            {
                if (t != null)
                {
                    Gizmos.color = Color.white;
                    var arrowStart = t.position + Vector3.up * 1.3f + t.right * 0.1f + t.forward * 0.2f;
                    Gizmos.DrawLine(arrowStart, arrowStart + t.forward * 0.5f);
                    arrowStart -= t.right * 0.2f;
                    Gizmos.DrawLine(arrowStart, arrowStart + t.forward * 0.5f);

                    Gizmos.color = color;
                    // Draws a smaller head sphere at height 1.3 above a larger body sphere at 0.5,
                    // in the group colour, beneath the white facing lines.
                    Gizmos.DrawSphere(t.position + Vector3.up * 1.3f, 0.3f);
                    Gizmos.DrawSphere(t.position + Vector3.up * 0.5f, 0.5f);
                }
            }
        }
    }
}
