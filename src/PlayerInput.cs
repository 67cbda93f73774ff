/*
 * Switches every BaseController below this object on or off according to a list of requesters.
 * Input is enabled only while no requester holds it disabled. The component disables input itself
 * at Start, enables it on camera release and disables it again on mission failure. Other
 * components add or remove their own holds through Disable and Enable.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerInput : MonoBehaviour {

    private List<BaseController> _controllers;

    private List<MonoBehaviour> requesters = new List<MonoBehaviour> ();

    /// <summary>
    /// Controllers are collected from children on first use and cached, so controllers added later
    /// are not included.
    /// </summary>
    private List<BaseController> controllers {
        get {
            if ( _controllers == null ) {
                BaseController[] controllers = GetComponentsInChildren<BaseController> ();

                _controllers = new List<BaseController> ();
                _controllers.AddRange ( controllers );
            }

            return _controllers;
        }
    }

    public bool isEnabled {
        get {
            return requesters.Count == 0;
        }
    }

    private void Start () {
        Disable(this);
    }

    private void OnEnable () {
        GameEvents.onCameraReleased.Subscribe ( OnCameraReleased );
        GameEvents.onMissionFailed.Subscribe ( OnMissionFailed );
    }

    private void OnDisable () {
        GameEvents.onCameraReleased.Unsubscribe ( OnCameraReleased );
        GameEvents.onMissionFailed.Unsubscribe ( OnMissionFailed );
    }

    private void OnCameraReleased ( CameraControl camControl ) {
        Enable ( this );
    }

    private void OnMissionFailed () {
        Disable ( this);
    }

    public void Disable ( MonoBehaviour requester ) {
        // A requester is stored at most once, so several Disable calls from one component need
        // only one Enable.
        if ( !requesters.Contains ( requester ) ) {
            requesters.Add ( requester );
        }

        // If this component and another both disabled input, a camera release removes only this
        // one, and controllers stay off until the other calls Enable.
        SetInput ( isEnabled );
    }

    public void Enable ( MonoBehaviour requester ) {
        if ( requesters.Contains ( requester ) ) {
            requesters.Remove ( requester );
        }

        SetInput ( isEnabled );
    }

    private void SetInput (bool value) {
        foreach( BaseController cont in controllers ) {
            cont.enabled = value;
        }
    }

}
