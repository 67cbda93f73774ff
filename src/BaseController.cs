/*
 * Abstract base for input controllers. PlayerInput toggles their enabled flag, which runs these
 * overridable OnEnable and OnDisable hooks.
 */
using UnityEngine;

public abstract class BaseController : MonoBehaviour {
	
    protected virtual void OnEnable () {

    }

    protected virtual void OnDisable () {

    }

}
