/*
 * Reloads a scene: GameEvents is reset and the tagged BundleLoader cleaned up, one frame passes,
 * then the level loads by name, forceLevel if not empty, else the scene of currentScene when set,
 * else the scene already loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelReloader : MonoBehaviour {

    public static BundleLoader.BundleHandle currentScene = null;

    public Coroutine Reload (string forceLevel = null){
        return StartCoroutine (ReloadLevel (forceLevel));
    }
    
    IEnumerator ReloadLevel(string forceLevel){
        GameEvents.Reset();
        
        Hierarchy.GetComponentWithTag<BundleLoader>("BundleLoader").Cleanup();

        yield return null;

        if (!string.IsNullOrEmpty (forceLevel)) {
            Debug.Log("Load level: "+forceLevel);
            Application.LoadLevel(forceLevel);
        } else if (currentScene == null) {
            Debug.Log("Load level: "+Application.loadedLevelName);
            Application.LoadLevel(Application.loadedLevelName);
        } else {
            Debug.Log("Load level: "+currentScene.sceneName);
            Application.LoadLevel(currentScene.sceneName); 
        }
    }
}
