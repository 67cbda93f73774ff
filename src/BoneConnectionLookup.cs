/*
 * Maps each robot part type to its bone transform. The map is built from the serialized link list
 * on the first read of bones and cached after that.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoneConnectionLookup : MonoBehaviour
{
    [System.Serializable]
    public class BoneLink
    {
        public RobotPartHandle.PartType part;
        public Transform bone;
    }

    public List<BoneLink> links;

    private Dictionary<RobotPartHandle.PartType, Transform> _bones;
    public Dictionary<RobotPartHandle.PartType, Transform> bones
    {
        get
        {
            // The map is built only once, so links edited after the first read are not reflected.
            // Dictionary.Add throws if two links share a part type.
            if(_bones == null)
            {
                _bones = new Dictionary<RobotPartHandle.PartType, Transform>();
                foreach(BoneLink b in links)
                {
                    _bones.Add(b.part,b.bone);
                }
            }
            return _bones;
        }
    } 

}
