/*
 * Each frame writes a growing offset to the material's _LineOffset, advancing scrollSpeed per
 * second.
 */
using UnityEngine;

public class KaijuHologram : MonoBehaviour {

    Material m;

    void Awake() {
        m = renderer.material;
    }

    float offset = 0;
    public float scrollSpeed = 8;

	// Update is called once per frame
	void Update () {
        m.SetFloat("_LineOffset", offset);
        offset += Time.deltaTime * scrollSpeed;
	}
}
