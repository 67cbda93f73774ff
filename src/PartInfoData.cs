/*
 * PartInfo adds a set type to GridItem. PartInfoData holds the serialized part lists for each
 * robot part type, which PartInfoLibrary reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PartInfo : GridItem
{
    public RobotComposer.SetType setType;
}

public class PartInfoData : MonoBehaviour
{
    [Serializable]
    public class Entry
    {
        public RobotPartHandle.PartType type;
        public List<PartInfo> parts;
    }

    public Entry[] entries;

}
