/*
 * Clicking this object's collider with the left mouse button sets a random hue on its renderer's
 * procedural material and rebuilds the textures.
 */
using UnityEngine;

public class ChangeTexColour : MonoBehaviour {
	
	ProceduralMaterial mat;
	
	public Renderer rennie;


	// Use this for initialization
	void Start () {
		ProceduralMaterial.substanceProcessorUsage = ProceduralProcessorUsage.Half;
		// renderer.material gives this renderer its own material instance, so hue changes do not
		// reach other users of the shared material.
		mat = rennie.material as ProceduralMaterial;
		ProceduralMaterial sharedMat = rennie.sharedMaterial as ProceduralMaterial;
		
		sharedMat.cacheSize = ProceduralCacheSize.Medium;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray, out hit, 100)) {
				// Only a hit on this object's own collider within 100 units counts.
				if(hit.collider == collider) DoChange();
			}
		}
	}

	void DoChange() {
		mat.SetProceduralFloat("hue", Random.value);
		mat.RebuildTextures();
	}
}
