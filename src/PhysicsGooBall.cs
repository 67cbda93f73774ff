/*
 * Widens a trail from baseWidth to maxScale times that width over lifeTime seconds, then destroys
 * its object.
 */
using UnityEngine;
using System.Collections;
using System;

public class PhysicsGooBall : MonoBehaviour {

    public TrailRenderer tRenderer;

    public float lifeTime = 2.0f;

    public float baseWidth = 20.0f;
    public float maxScale = 10.0f;
    
    void Start() {
        StartCoroutine(DoLife());

        // Random.value is in 0..1, so the base width becomes anywhere from 0 to twice its set
        // value; for example, 20 becomes up to 40.
        float scale = UnityEngine.Random.value*2.0f;

        baseWidth *= scale;
    }


    void Update() {

    }

    IEnumerator DoLife()
    {
        Timer t = new Timer(lifeTime);

        while(t)
        {
            float scale = Mathf.Lerp(1.0f, maxScale, t.progress);

            tRenderer.startWidth = baseWidth * scale;
            tRenderer.endWidth = baseWidth * scale;

            yield return null;
        }
        GameObject.Destroy(gameObject);
    }
}
