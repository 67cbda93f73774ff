/*
 * Scrolls this object's main texture offset at a constant rate over game time.
 */
using UnityEngine;

public class AnimateUV : MonoBehaviour {
	public Vector2 scrollSpeed;

	void Update() {
		Vector2 offset = Time.time * scrollSpeed;
		renderer.material.SetTextureOffset("_MainTex", offset);
	}
}
