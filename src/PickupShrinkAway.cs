/*
 * When its Pickup is picked, stops the particle system, then over shrinkTime scales the graphic
 * toward 3 on every axis while fading the material alpha to zero, and finally destroys the object.
 */
using UnityEngine;

using System.Collections;

public class PickupShrinkAway : MonoBehaviour
{
    private Pickup _pickup;
    private Pickup pickup
    {
        get
        {
            return _pickup = _pickup ?? GetComponentInChildren<Pickup>();
        }
    }

    public Transform graphic;
    public ParticleSystem sys;
    public Renderer rennie;

    public float shrinkTime = 0.5f;

    void OnEnable()
    {
        sys.Play();
        pickup.onWasPicked.Subscribe(OnWasPicked);
    }

    void OnDisable()
    {
        sys.Stop();
        pickup.onWasPicked.Unsubscribe(OnWasPicked);
    }

    private void OnWasPicked(Entity picked)
    {
        sys.Stop();
        // Started by name, so the string must match the Shrink method.
        StartCoroutine("Shrink");
    }

    IEnumerator Shrink()
    {
        Timer t = new Timer(this.shrinkTime);
        Vector3 startScale = graphic.localScale;

        // renderer.material gives a per-renderer material instance, so the fade doesn't alter the
        // shared asset.
        var mat = rennie.material;

        while (t)
        {            
            graphic.localScale = Vector3.Lerp(startScale, new Vector3(3.0f,3.0f,3.0f), t.progress);
            mat.color = Color.Lerp(new Color(1.0f,1.0f,1.0f,1.0f), new Color(1.0f,1.0f,1.0f,0.0f), t.progress);
            yield return null;
        }
        // Hidden before destruction, which takes effect at the end of the frame.
        graphic.localScale = Vector3.zero;
        GameObject.Destroy(gameObject);

    }
}
