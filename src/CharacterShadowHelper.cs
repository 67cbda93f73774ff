/*
 * Forwards the pre-cull and post-render callbacks that Unity sends to this object's camera on to
 * the parent's CharacterShadow.
 */
using UnityEngine;

public class CharacterShadowHelper : MonoBehaviour {
    private CharacterShadow shadow;
    public CharacterShadowHelper () {
    }
    protected void Start() {
        // The shadow is cached once here, so the parent must already hold a CharacterShadow when
        // Start runs.
        shadow = transform.parent.GetComponent<CharacterShadow>();
    }
    protected void OnPreCull() {
        shadow.OnPreCull();
    }
    protected void OnPostRender() {
        shadow.OnPostRender();
    }
}
