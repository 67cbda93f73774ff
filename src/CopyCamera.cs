/*
 * After each frame's updates, copies another camera's field of view and projection matrix onto
 * this object's camera. Any projection set directly on the source, not only its FOV, is therefore
 * mirrored.
 */
using UnityEngine;

public class CopyCamera : MonoBehaviour
{
    public Camera copyFrom;

    private Camera _cam;
    private Camera cam
    {
        get
        {
            if (_cam == null)
                _cam = camera;
            return _cam;
        }
    }

    private void LateUpdate()
    {
        cam.fieldOfView = copyFrom.fieldOfView;
        cam.projectionMatrix = copyFrom.projectionMatrix;
    }
}
