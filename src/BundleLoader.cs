/*
 * Loads asset bundles by name through WWW cache-or-download and shares them through a static table
 * of reference-counted handles. LoadBundle picks scene or normal loading from the file-name
 * prefix. It creates a handle the first time a name is requested; later requests raise its count
 * and wait on it. Normal bundles expose their main asset as prefab, while scene bundles are loaded
 * additively and their content is taken from a LoadContainer or SceneContainer object.
 * ReleaseHandle and Cleanup tear handles down, and RetrieveBundlePath may swap in a base path from
 * the cdn_url parameter before each download.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class BundleLoader : MonoBehaviour
{
    public enum LoadType
    {
        normal,
        scene
    }

    /// <summary>
    /// Passed as the cache version to LoadFromCacheOrDownload, so a cached copy stored under
    /// another version is downloaded again.
    /// </summary>
    public const int VERSION = 28;
    public const string SCENE_PREFIX = "scene_";
    /// <summary>
    /// Relative default path; a cdn_url value "base" replaces it with "base/bundles/".
    /// </summary>
    string bundlePath = "external/bundles/";

    /// <summary>
    /// Shared result of one load. count is how many LoadBundle callers hold it, starting at 1 for
    /// the caller that created it.
    /// </summary>
    public class BundleHandle : Handle
    {
        public GameObject prefab;
        public GameObject sceneContent;
        public readonly bool persistent;
        internal AsyncOperation async;

        public string name;
        internal int count = 1;

        public BundleHandle(bool persistent)
        {
            this.persistent = persistent;
        }

        public bool isValid { get; internal set; }

        public bool isFullScene{ get { return sceneContent != null; } }

        public float progress
        {
            // Averages download progress and additive scene-load progress. A normal bundle never
            // sets async, so it reads 0.5 once its download is done.
            get { return ((download == null || disposed ? 0f : download.progress) + (async == null ? 0f : async.progress)) * 0.5f; }
        }

        /// <summary>
        /// Set by Cleanup on persistent scene handles whose scene content was destroyed.
        /// </summary>
        public bool requiresReload {get; internal set;}

        internal WWW download { get; set; }

        internal AssetBundle bundle { get; set; }

        internal bool disposed { get; private set; }

        /// <summary>
        /// For example, "scene_city" gives "city". Replace removes every occurrence of the prefix,
        /// not only a leading one.
        /// </summary>
        public string sceneName => name.Replace(SCENE_PREFIX, string.Empty);

        /// <summary>
        /// Setting disposed lets load coroutines still running drop their result when they resume.
        /// </summary>
        public void Dispose()
        {
            disposed = true;

            // Only an unfinished download is disposed, and any exception it throws is swallowed.
            if (download != null && !download.isDone)
            {
                try
                {
                    download.Dispose();
                }
                catch
                {
                }
            }

            if (sceneContent != null)
            {
                UnityEngine.Object.Destroy(sceneContent);
            }

            if (prefab != null)
            {
                UnityEngine.Object.Destroy(prefab);
            }

            sceneContent = null;
            prefab = null;

            // Persistent handles keep their AssetBundle loaded so a later request can reuse it
            // without downloading.
            if (persistent)
            {
                return;
            }

            if (bundle != null)
            {
                bundle.Unload(true);
                bundle = null;
            }
        }

        /// <summary>
        /// Called when the count reaches zero or a disposed handle is dropped. Unlike Dispose, it
        /// ignores persistent and leaves the handle in the table.
        /// </summary>
        internal void Destroy()
        {
            if (!disposed)
            {
                Dispose();
            }

            if (bundle != null)
            {
                bundle.Unload(true);
                bundle = null;
            }
        }
    }

    /// <summary>
    /// Static, so handles are shared by every BundleLoader instance. The key is the exact name
    /// passed to LoadBundle, folder part included.
    /// </summary>
    private static Dictionary<string, BundleHandle> loadedBundles = new Dictionary<string, BundleHandle>();

    /// <summary>
    /// handle is assigned before this returns, so callers can read its progress while yielding on
    /// the returned coroutine.
    /// </summary>
    public Coroutine LoadBundle(String name, out BundleHandle handle, bool persistent = false)
    {
        LoadType type = LoadType.normal;
        // Only the file-name part is tested, so "dir/scene_x" counts as a scene bundle.
        if (Path.GetFileName(name).StartsWith(SCENE_PREFIX))
        {
            type = LoadType.scene;
        }

        // A disposed entry is destroyed and replaced rather than reused, since its objects are
        // gone.
        if (loadedBundles.ContainsKey(name) && loadedBundles[name].disposed){
            loadedBundles[name].Destroy();
            loadedBundles.Remove(name);
        }

        if (!loadedBundles.ContainsKey(name))
        {
            handle = new BundleHandle(persistent);

            // The handle is registered before the download starts, so a second request for the
            // same name shares it instead of downloading again.
            loadedBundles.Add(name, handle);

            if (type == LoadType.normal)
            {
                return StartCoroutine(LoadNormalBundleImpl(name, handle));
            }
            return StartCoroutine(LoadSceneBundleImpl(name, handle));
        }

        handle = loadedBundles[name];
        // Every call, including one that reuses a handle, is balanced by one ReleaseHandle.
        handle.count++;

        // A persistent scene handle flagged by Cleanup still holds its bundle, so only the scene
        // is loaded again.
        if (handle.requiresReload)
        {
            handle.requiresReload = false;
            return StartCoroutine(InstantiateSceneBundleImpl(handle));
        }

        return StartCoroutine(WaitForHandle(handle));
    }

    /// <summary>
    /// At zero the handle is destroyed but left in loadedBundles. The next LoadBundle for that name
    /// finds it disposed and replaces it.
    /// </summary>
    public void ReleaseHandle(BundleHandle h)
    {
        h.count--;

        if (h.count <= 0)
        {
            h.Destroy();
        }
    }

    /// <summary>
    /// Disposes and forgets every non-persistent bundle. Persistent ones stay cached; scene ones lose
    /// their scene content and are flagged, so their next LoadBundle loads the scene again.
    /// </summary>
    public void Cleanup()
    {
        List<string> keysToRemove = new List<string>();
        // Keys are gathered and removed after the loop because removing entries while enumerating
        // a Dictionary throws.
        foreach (KeyValuePair<string, BundleHandle> bundle in loadedBundles)
        {
            if(!bundle.Value.persistent)
            {
                bundle.Value.Dispose();
                keysToRemove.Add(bundle.Key);
            }
            else if (Path.GetFileName(bundle.Key).StartsWith(SCENE_PREFIX))
            {
                // Only the scene content is destroyed; the bundle stays loaded for the reload.
                if (bundle.Value.sceneContent != null)
                {
                    Destroy(bundle.Value.sceneContent);
                }
                bundle.Value.requiresReload = true; 
            }
        }
        foreach(string key in keysToRemove)
        {
            loadedBundles.Remove(key);
        }
    }

    IEnumerator WaitForHandle(BundleHandle handle)
    {
        while (!handle.isValid)
        {
            yield return null;
        }
    }

    WWW GetDownload(string url)
    {
        return WWW.LoadFromCacheOrDownload(url, VERSION);
    }

    Coroutine InstantiateSceneBundle(BundleHandle handle)
    {
        return StartCoroutine(InstantiateSceneBundleImpl(handle));
    }

    /// <summary>
    /// After the additive load, the code looks first for a LoadContainer whose name ends the handle
    /// name, and otherwise for an object tagged SceneContainer.
    /// </summary>
    IEnumerator InstantiateSceneBundleImpl(BundleHandle handle)
    {
        Instantiate(handle.bundle);
        handle.async = Application.LoadLevelAdditiveAsync(handle.sceneName);

        yield return handle.async;

        List<LoadContainer> lcs = Hierarchy.GetComponentsWithTag<LoadContainer>("LoadContainer");
        foreach(LoadContainer lc in lcs)
        {
            Debug.Log("found scene from bundle: " + lc.name + " matching to end of handle name: " + handle.name);
            // For example, handle "scene_city" matches a container whose data object is named
            // "city", since LoadContainer.name returns the data's name.
            if ( handle.name.EndsWith(lc.name))
            {
                handle.prefab = lc.GetData();
                Destroy(lc.gameObject);

                // If the handle was disposed during the load, Dispose runs again to destroy the
                // prefab that was just assigned.
                if(handle.disposed)
                {
                    handle.Dispose();
                    yield break;
                }

                handle.isValid = true;
                yield break;
            }
        }

        
        Transform t = Hierarchy.GetComponentWithTag<Transform>("SceneContainer");
        
        if(t != null)
        {
            if(handle.disposed)
            {
                handle.Dispose();
                yield break;
            }


            handle.sceneContent = t.gameObject;
            // The tag is cleared so the lookup for a later scene bundle does not find this same
            // container.
            t.gameObject.tag = "Untagged";
            handle.isValid = true;
        }
        else
        {
            // isValid stays false here, so callers in WaitForHandle keep waiting.
            Debug.Log("Error loading bundle! " + handle.name);
        }        
    }

    IEnumerator LoadSceneBundleImpl(string name, BundleHandle handle)
    {
        // Runs before each download so a cdn_url parameter replaces the default path.
        yield return StartCoroutine(RetrieveBundlePath());

        string url = ExternalFolder.www + bundlePath + name + ".unity3d";
        Debug.Log("loading scene bundle: " + url);

        handle.name = name;
        handle.download = GetDownload(url);
        yield return handle.download;

        // A handle disposed while downloading stops here without taking the bundle.
        if(handle.disposed)
        {
            yield break;
        }

        if (!string.IsNullOrEmpty(handle.download.error))
        {
            // The entry is removed before throwing, so a later LoadBundle for this name starts a
            // fresh download.
            loadedBundles.Remove(name);
            throw new Exception("scene bundle download error: " + handle.download.error);
        }

        handle.bundle = handle.download.assetBundle;

        yield return InstantiateSceneBundle(handle);
    }

    IEnumerator LoadNormalBundleImpl(string name, BundleHandle handle)
    {
        yield return StartCoroutine(RetrieveBundlePath());

        string url = ExternalFolder.www + bundlePath + name + ".unity3d";
        Debug.Log("loading normal bundle: " + url);

        handle.name = name;
        handle.download = GetDownload(url);
        yield return handle.download;
        
        if(handle.disposed)
        {
            yield break;
        }

        if (!string.IsNullOrEmpty(handle.download.error))
        {
            loadedBundles.Remove(name);
            throw new Exception("normal bundle download error: " + handle.download.error);
        }

        handle.bundle = handle.download.assetBundle;
        // The cast throws if the bundle's main asset is not a GameObject.
        handle.prefab = (GameObject)handle.bundle.mainAsset;
        handle.isValid = true;
    }

    IEnumerator RetrieveBundlePath()
    {
        yield return ParameterGetter.WaitForParameters();

        string baseDir = ParameterGetter.GetParameter("cdn_url", null);
        if (!string.IsNullOrEmpty(baseDir))
        {
            // Avoids a doubled or missing slash between the base URL and "bundles/".
            string pattern = baseDir.EndsWith("/") ? "{0}{1}" : "{0}/{1}";
            bundlePath = string.Format(pattern, baseDir, "bundles/");
        }
    }

    /// <summary>
    /// Returns 0 and logs if the name is not in the table.
    /// </summary>
    public float GetProgress(string bundleName) {
        if(loadedBundles.ContainsKey(bundleName)){
            return loadedBundles[bundleName].progress;
        }
        Debug.Log("Bundle not found on loadedBundles");
        return 0;
    }
}
