/*
 * Indexes kaiju descriptors by enemy type in Awake; a type listed twice makes Dictionary.Add
 * throw. LoadKaiju returns a new handle with a null coroutine, and LoadKaijuImpl asks the tagged
 * BundleLoader for the descriptor's bundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KaijuLoader : MonoBehaviour {
    
    public enum EnemyType {
        LeatherBack
    }

    [Serializable]
    public class KaijuDescriptor {
        public EnemyType type;
        public GameObject prefabWhileMecanimDoesNotWorkWithAssetBundles;
        /// <summary>
        /// For LeatherBack this yields "normal_LeatherBack".
        /// </summary>
        public string bundleNameOnceMecanimWorksWithAssetBundles { get { return "normal_" + type.ToString(); } }
    }
    
    public List<KaijuDescriptor> kaiju;

    public class KaijuHandle : Handle {
        internal BundleLoader.BundleHandle download;
        public GameObject prefab;

        /// <summary>
        /// Valid only once a prefab has been assigned.
        /// </summary>
        public bool isValid { get { return prefab != null ; } }
        /// <summary>
        /// Reports the download's progress until a prefab is set, then 1.
        /// </summary>
        public float progress { get { return prefab == null ? download.progress : 1f; } }
    }
    
    Dictionary<EnemyType, KaijuDescriptor> lookup = new Dictionary<EnemyType,KaijuDescriptor>();
    
    private void Awake () {
        foreach (var item in kaiju) {
            lookup.Add(item.type, item);
        }
    }
    
    public Coroutine LoadKaiju(EnemyType type, out KaijuHandle handle){
        handle = new KaijuHandle();

        return null;
    }
    
    IEnumerator LoadKaijuImpl(EnemyType type, KaijuHandle handle){
        BundleLoader loader = Hierarchy.GetComponentWithTag<BundleLoader>("BundleLoader");
        
        yield return loader.LoadBundle(lookup[type].bundleNameOnceMecanimWorksWithAssetBundles, out handle.download, false);
    }
}
