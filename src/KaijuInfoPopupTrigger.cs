/*
 * Shows a kaiju info popup on a hologram when the main camera's screen centre aims at this
 * collider. Start keeps the pivot's authored scale as the open size, collapses it, and fills the
 * CreateGUITexture keys from type. FadeIn fades the hologram in and then sets running, letting
 * Update watch focus; a focus change starts OnEnter, which grows the pivot over 0.3 s, or OnExit,
 * which waits 5 s and runs Vanish to shrink it and hide the info renderers. Coroutines are started
 * by name so StopCoroutine by name can cancel them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KaijuInfoPopupTrigger : MonoBehaviour { 

    public GameObject infoObject;
    public Transform pivot;
    List<Renderer> infoRenderers = new List<Renderer>();

    public Renderer hologram;
    public Renderer distort;
    
    Vector3 startScale = Vector3.one * 0.001f;
    Vector3 endScale;
    
    // Use this for initialization
    private void Start () {
        cam = Camera.main;
        endScale = pivot.localScale;
	    pivot.localScale = startScale;
        infoRenderers.AddRange(infoObject.GetComponentsInChildren<Renderer>());
        
        infoObject.GetComponent<CreateGUITexture>().title1Key = Missions.GetKaijuNameKey(type);
        infoObject.GetComponent<CreateGUITexture>().title2Key = Missions.GetKaijuPowerMoveTitleKey(type);
        infoObject.GetComponent<CreateGUITexture>().text1Key = Missions.GetKaijuInfoKey(type);
        infoObject.GetComponent<CreateGUITexture>().text2Key = Missions.GetKaijuPowerMoveInfoKey(type);
    }

    IEnumerator OnEnter() {
        
        foreach (var item in infoRenderers) { item.enabled = true; }
        
        // Starting from the current scale lets a grow that interrupts Vanish continue smoothly
        // instead of jumping.
        Vector3 from = pivot.localScale;
        Vector3 to = endScale;

        Timer t = new Timer(0.3f);
        while (t) {
            pivot.localScale = Vector3.Lerp(from, to, Mathf.SmoothStep(0f, 1f, t.progress));
            yield return null;
        }
        pivot.localScale = to;
    }

    IEnumerator OnExit() {
        // Update stops OnExit on refocus, so looking back within these 5 s keeps the popup open.
        yield return new WaitForSeconds(5f);
        yield return StartCoroutine("Vanish");
    }
    
    IEnumerator Vanish() {
        Vector3 from = pivot.localScale;
        Vector3 to = startScale;

        Timer t = new Timer(0.3f);
        while (t) {
            pivot.localScale = Vector3.Lerp(from, to, Mathf.SmoothStep(0f, 1f, t.progress));
            yield return null;
        }
        pivot.localScale = to;
        
        foreach (var item in infoRenderers) { item.enabled = false; }
    }

    public UnityEngine.Coroutine WaitForSwapOrInteraction(float time){
        return StartCoroutine(WaitForSwapOrInteractionImpl (time));
    }

    IEnumerator WaitForSwapOrInteractionImpl(float time) {
        // Waits at least time seconds, then longer while the popup is focused.
        yield return new WaitForSeconds(time);
        while(focussed) yield return null;
    }

    public Coroutine FadeIn() {
        return StartCoroutine("FadeInImpl");
    }

    public Coroutine FadeOut (){
        return StartCoroutine ("FadeOutImpl");
    }

    IEnumerator FadeInImpl() {
        distort.enabled = true;
        hologram.enabled = true;

        Timer t = new Timer(0.3f);
        while (t) {
            hologram.material.SetFloat("_Alpha", t.progress);
            yield return null;
        }
        // Set only after the fade finishes, so focus checks begin once the hologram is fully
        // visible.
        running = true;
        hologram.material.SetFloat("_Alpha", 1f);
    }

    IEnumerator FadeOutImpl() {
        StopCoroutine("OnEnter");
        StopCoroutine("OnExit");
        // Vanish runs alongside the fade, not before it; clearing focussed makes the next FadeIn
        // start unfocused.
        StartCoroutine("Vanish");
        running = false;
        focussed = false;

        Timer t = new Timer(0.3f);
        while (t) {
            hologram.material.SetFloat("_Alpha", 1f - t.progress);
            yield return null;
        }

        hologram.material.SetFloat("_Alpha", 0f);
        distort.enabled = false;
        hologram.enabled = false;
    }

    public void Off() {
        running = false;
        distort.enabled = false;
        hologram.enabled = false;
        hologram.material.SetFloat("_Alpha", 0f);
    }

    bool running;
    Camera cam;
    bool focussed;
    public Missions.Kaiju type;

    void Update() {
        if (!running)
            return;

        infoObject.BroadcastMessage("Rotate");

        // The ray passes through the screen centre; collider.Raycast tests only this object's
        // collider, up to 500 units.
        Ray ray = cam.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2, 1));
        RaycastHit hit;

        bool focus = collider.Raycast(ray, out hit, 500);

        if (focus != focussed) {
            if (focus) {
                // Stopping OnEnter and Vanish before restarting OnEnter makes it grow from the
                // current scale; stopping OnExit in both cases cancels any pending hide.
                StopCoroutine("OnEnter");
                StopCoroutine("Vanish");
            }
            StopCoroutine("OnExit");
            StartCoroutine(focus ? "OnEnter" : "OnExit");
            focussed = focus;
        }
    }
}
