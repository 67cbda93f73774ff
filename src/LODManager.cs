/*
 * Tracks LOD state per registered object: each mode it supports with a range, and the mode it is
 * in. Register adds or updates a range, creating the state first; creating it applies the enum's
 * default mode through SetLOD at once. SetCurrentMode calls SetLOD only on a real change, and
 * GetModeForSquareRange picks the mode for a squared distance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LODManager : MonoBehaviour {
    public const string TAG = "Managers";

    public int maxEvaluations = -1;

    [Serializable]
    protected class ObjectState {
        public ILODObject obj;
        public Dictionary<LODMode, float> modes = new Dictionary<LODMode, float>();
        public LODMode currentMode { get; private set; }

        public ObjectState(ILODObject obj) {
            this.obj = obj;
            obj.SetLOD(currentMode);
        }

        public bool SetModeRange(LODMode mode, float range) {
            if (modes.ContainsKey(mode)) {
                modes[mode] = range;
                return false;
            } else {
                modes.Add(mode, range);
                return true;
            }
        }

        public bool RemoveMode(LODMode mode) {
            return modes.Remove(mode);
        }

        public bool SetCurrentMode(LODMode mode) {
            if (currentMode != mode) {
                currentMode = mode;
                obj.SetLOD(mode);
                return true;
            } else
                return false;
        }

        public LODMode GetModeForSquareRange(float rangeSqr) {
            // Keeps modes whose range squared reaches rangeSqr and takes the highest enum value;
            // with ranges 50 and 100 and a distance of 60 (3600), only the 100 mode qualifies, and
            // with none qualifying LOW_DETAIL is used.
            var applyingModes = modes.Where(m => m.Value * m.Value >= rangeSqr).OrderByDescending(m => (int)m.Key);
            return applyingModes.Any() ? applyingModes.First().Key : LODMode.LOW_DETAIL;
        }
    }

    private List<ObjectState> states = new List<ObjectState>();

    public bool Register(ILODObject obj, LODMode mode, float threshold) {
        // Objects are matched by reference; registering another mode for the same object reuses
        // its state.
        ObjectState old = states.Find(s => s.obj == obj);
        if (old == null) {
            old = new ObjectState(obj);
            states.Add(old);
        }
        // True when the mode is new, false when only its range changed.
        return old.SetModeRange(mode, threshold);
    }

    public bool Unregister(ILODObject obj) {
        for (int i = 0; i < states.Count; i++) {
            if (states[i].obj == obj) {
                states.RemoveAt(i);
                return true;
            }
        }

        return false;
    }

    /**
     * Returns true, if the object has no modes remaining and is completely unregistered.
     */
    public bool Unregister(ILODObject obj, LODMode mode) {
        for (int i = 0; i < states.Count; i++) {
            ObjectState state = states[i];
            if (state.obj == obj) {
                // Removing a mode leaves the current mode as it is.
                bool success = state.RemoveMode(mode);
                if (success && !state.modes.Any()) {
                    states.RemoveAt(i);
                    return true;
                } else
                    return success;
            }
        }

        return false;
    }
}
