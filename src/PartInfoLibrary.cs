/*
 * Loads the "normal_partinfodata" bundle on Start and indexes its entries by part type. Callers
 * can then look up parts and start loading part bundles. The lookups read data directly, so they
 * need that load to have finished.
 */
using SLinq;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PartInfoLibrary : MonoBehaviour
{
    public BundleLoader loader;
    BundleLoader.BundleHandle handle;

    Dictionary<RobotPartHandle.PartType, List<PartInfo>> data;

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
        yield return loader.LoadBundle("normal_partinfodata", out handle);
        // ToDictionary throws if two entries share a part type.
        data = handle.prefab.GetComponent<PartInfoData>().entries.ToDictionary(ent => ent.type, ent => ent.parts);
        Debug.Log((string.Format("[PartInfoLibary] Done loading the part info libary, found {0} entries", data.Keys.Count)));
    }

    public List<PartInfo> GetParts(RobotPartHandle.PartType type)
    {
        if (!loaded)
            throw new Exception("The partinfo isn't loaded yet.");

        return data[type];
    }

    public Coroutine LoadAllParts()
    {
        StopCoroutine("DoLoadAllParts");
        return StartCoroutine("DoLoadAllParts");
    }

    /// <summary>
    /// Starts one bundle load for each part of the type, named by RobotComposer.GetPartName. The
    /// returned coroutines are not awaited and the handles are discarded.
    /// </summary>
    public void StartLoadingParts(RobotPartHandle.PartType type)
    {
        foreach(PartInfo p in data[type])
        {
            BundleLoader.BundleHandle h ;
            loader.LoadBundle(RobotComposer.GetPartName(p.setType,type),out h);
        }
    }

    /// <summary>
    /// Returns the first part with the given set type, or null if none matches; throws if the part
    /// type has no entry.
    /// </summary>
    public PartInfo GetPartInfo(RobotPartHandle.PartType partType, RobotComposer.SetType setType)
    {
        var list = data[partType];
        foreach(var part in list)
        {
            if(part.setType == setType)
            {
                return part;
            }
        }

        return null;
    }
}
