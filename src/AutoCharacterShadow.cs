/*
 * Sets up a shadow on Awake: takes the Transform tagged ShadowCaster as its light, moves to the
 * scene root, and appends the target's name.
 */
using UnityEngine;

public class AutoCharacterShadow : CharacterShadow
{
    protected const string LIGHT_TAG = "ShadowCaster";

    protected void Awake()
    {
        guidingLight = Hierarchy.GetComponentWithTag<Transform>(LIGHT_TAG);
        transform.parent = null;
        
        if(_target != null)
        {
            gameObject.name = string.Format("{0}_{1}", gameObject.name, _target.name);
        }
    }
}
