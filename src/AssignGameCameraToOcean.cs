/*
 * Hands the main camera to the ocean the first time the camera-positioned event fires, then
 * unsubscribes so later repositioning is ignored.
 */
using UnityEngine;

public class AssignGameCameraToOcean : MonoBehaviour {

    public Ocean ocean;

    void OnEnable() {
        GameEvents.onCameraPositioned.Subscribe(OnCameraPositioned);
    }

    void OnDisable() {
        GameEvents.onCameraPositioned.Unsubscribe(OnCameraPositioned);
    }

    void OnCameraPositioned(CameraControl camControl) {
        Camera cam = camControl.mainCamera;
        ocean.mycam = cam;

        GameEvents.onCameraPositioned.Unsubscribe(OnCameraPositioned);
    }
}
