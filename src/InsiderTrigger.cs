/*
 * Maps each collider inside the trigger to the object the subclass derives from it, skipping
 * ignored colliders and those for which ValidateInsider returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class InsiderTrigger<T>:MonoBehaviour where T : class {
    public Collider[] ignoreColliders = new Collider[0];

    protected abstract T ValidateInsider(Collider c);

    protected IEnumerable<T> insiders { get { return _insiders.Values; } }

    private Dictionary<Collider, T> _insiders = new Dictionary<Collider, T>();

    protected void OnTriggerEnter(Collider c) {
        if (System.Array.IndexOf(ignoreColliders, c) >= 0) {
            return;
        }

        T insider = ValidateInsider(c);

        if(insider != null) {
            _insiders.Add(c, insider);
        }
    }

    protected void OnTriggerExit(Collider c) {
        // Remove does nothing for colliders that were never stored.
        _insiders.Remove(c);
    }
}
