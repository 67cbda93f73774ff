/*
 * Makes a lantern flicker: every child renderer not on an object named "Lantern" starts hidden,
 * then, after a random pause of up to 25 s, blinks on and off 1 to 6 times, each phase lasting up
 * to 0.1 s, forever.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LanternFlicker : MonoBehaviour {

    List<Renderer> targets = new List<Renderer>();

    IEnumerator Start(){
        foreach (var item in GetComponentsInChildren<Renderer>()) {
            if(item.gameObject.name != "Lantern")
                targets.Add(item);
        }
        
        foreach (var item in targets) { item.enabled = false; }
        
        while(true){
            yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 25f));
            yield return StartCoroutine("Flicker");
            yield return null;
        }
    }
    
    IEnumerator Flicker(){
        // The int overload excludes the upper bound, so 7 gives at most 6 blinks.
        int rd = UnityEngine.Random.Range(1, 7);
        for(int i = 0; i< rd; i++){
            foreach (var item in targets) { item.enabled = true; }
            yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.1f));
            foreach (var item in targets) { item.enabled = false; }
            yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.1f));
        }
    }
}
