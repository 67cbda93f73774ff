/*
 * Each frame copies the world position and rotation of the bone that the lookup maps to this part.
 * If no bone is registered, the object stays where it is.
 */
using UnityEngine;

public class FollowLinkedBone : MonoBehaviour {

    public BoneConnectionLookup lookup;
    public RobotPartHandle.PartType part;

    private Transform _trans;
    public Transform trans {
        get {
            if (_trans == null) {
                _trans = transform;
            }
            return _trans;
        }
    }

	protected void Update () {
        Transform refBone;
        if (lookup.bones.TryGetValue(part, out refBone)) {
            trans.position = refBone.position;
            trans.rotation = refBone.rotation;
        }
	}
}
