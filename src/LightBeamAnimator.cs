/*
 * Sways a light beam about its local Z axis between -15 and +15 degrees around its starting
 * rotation, eased by SmoothStep.
 */
using UnityEngine;
using System.Collections;

public class LightBeamAnimator : MonoBehaviour {

    Transform _trans;
    Transform trans {
        get {
            if (_trans == null)
                _trans = transform;
            return _trans;
        }
    }

    const float minAngle = -15f;
    const float maxAngle = 15f;

    IEnumerator Start() {
        Quaternion start = trans.localRotation;
        Quaternion min = Quaternion.Euler(0, 0, minAngle);
        Quaternion max = Quaternion.Euler(0, 0, maxAngle);

        // PingPong over 1 makes one swing per 1/speed seconds, so at 0.5 a full back-and-forth
        // takes 4 s; the random sign and offset keep beams out of step.
        float speed = UnityEngine.Random.Range(0.2f, 0.5f) * (UnityEngine.Random.value > 0.5f ? 1f : -1f);
        float offset = UnityEngine.Random.Range(0f, 1f);
        while (true) {
            Quaternion tmp = Quaternion.Lerp(min, max, Mathf.SmoothStep(0f, 1f, Mathf.PingPong(speed * Time.time + offset, 1f)));
            trans.localRotation = start * tmp;
            yield return null;
        }
    }
}
