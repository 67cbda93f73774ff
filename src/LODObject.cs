/*
 * Base for objects whose detail level is chosen by an LODManager: each LODRange set in the
 * inspector is registered with the tagged manager in Awake, and the whole object is unregistered
 * in OnDestroy when a manager is still found. Subclasses implement SetLOD.
 */
using System;
using UnityEngine;

public abstract class LODObject : MonoBehaviour, ILODObject {
    [Serializable]
    public class LODRange {
        public LODMode mode;
        public float threshold;
    }

    public LODRange[] lodRanges = new LODRange[0];

    private Transform _trans;

    /// <summary>
    /// Caches the transform on first read.
    /// </summary>
    public Transform trans {
        get {
            if (_trans == null)
                _trans = transform;
            return _trans;
        }
    }

    public Vector3 position {
        get { return trans.position; }
    }

    protected void Awake() {
        LODManager manager = Hierarchy.GetComponentWithTag<LODManager>(LODManager.TAG);
        foreach (var r in lodRanges) {
            manager.Register(this, r.mode, r.threshold);
        }
    }

    protected void OnDestroy() {
        LODManager manager = Hierarchy.GetComponentWithTag<LODManager>(LODManager.TAG);
        if (manager != null)
            manager.Unregister(this);
    }

    public abstract void SetLOD(LODMode mode);


    protected void OnDrawGizmosSelected() {
        float minRadius = float.PositiveInfinity;
        float maxRadius = float.NegativeInfinity;
        foreach (var r in lodRanges) {
            if (r.threshold > maxRadius)
                maxRadius = r.threshold;
            if (r.threshold < minRadius)
                minRadius = r.threshold;
        }

        foreach (var r in lodRanges) {
            // Colours each range circle from red at the smallest threshold to green at the
            // largest; with 50, 100 and 150, the 100 circle is half-way. A single range is drawn
            // plain green, since its divisor would be zero.
            float lerp = Mathf.Clamp01((r.threshold - minRadius) / (maxRadius - minRadius));
            Color color = lodRanges.Length > 1 ? Color.Lerp(Color.red, Color.green, lerp) : Color.green;
            Gizmos.color = new Color(color.r, color.g, color.b, 0.25f);
            GizmosUtils.DrawCircleXZ(trans.position, r.threshold);
        }
    }
}
