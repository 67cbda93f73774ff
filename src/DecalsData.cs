/*
 * Serialized table of decals for each robot part type, read from a bundle prefab by DecalsLibrary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DecalsData : MonoBehaviour
{
    [Serializable]
    public class DecalEntry
    {
        public RobotPartHandle.PartType type;
        public List<DecalItem> decals;
    }

    public DecalEntry[] entries;
}
