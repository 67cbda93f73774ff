/*
 * Loads the "normal_decalsdata" bundle on Start and turns its DecalsData entries into a lookup of
 * decal lists by part type.
 */
using SLinq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DecalsLibrary : MonoBehaviour
{
    public BundleLoader loader;
    BundleLoader.BundleHandle handle;

    Dictionary<RobotPartHandle.PartType, List<DecalItem>> data;

    /// <summary>
    /// handle is assigned only when Start's coroutine calls LoadBundle.
    /// </summary>
    public bool loaded => handle.isValid;

    public float progress
    {
        get
        {
            return handle.progress;
        }
    }

    private void Start()
    {
        StartCoroutine(StartDownload());
    }

    IEnumerator StartDownload()
    {
        yield return loader.LoadBundle("normal_decalsdata", out handle);
        // ToDictionary throws if two entries share a part type.
        data = handle.prefab.GetComponent<DecalsData>().entries.ToDictionary(ent =>ent.type, ent => ent.decals);
        Debug.Log((string.Format("[DecalsLibrary] Done loading the decals libary, found {0} entries", data.Keys.Count)));
    }

    public List<DecalItem> GetDecals(RobotPartHandle.PartType type)
    {
        if (!loaded)
            throw new Exception("The decals aren't loaded yet.");

        // Throws KeyNotFoundException for a part type that has no entry.
        return data[type];
    }
}
