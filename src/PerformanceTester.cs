/*
 * Toggles parts of the city scene with number keys 1 to 8. Start looks up most targets by name
 * once. Keys 7 and 8 instead look up the player and its Graphics child on first use.
 */
using UnityEngine;

public class PerformanceTester : MonoBehaviour {

    GameObject buildings;
    GameObject environment;
	GameObject cityFog;
    GameObject rain;
    GameObject[] enemies;
	MeshRenderer[] roadRenderers;
	GameObject cityWall;
    GameObject jaeger;
	GameObject jaegerGraphics;

    void Start()
    {
        buildings = GameObject.Find("CityBlocks");
        environment = GameObject.Find("Environment Art");
		cityFog = GameObject.Find("CityFog");
		rain = GameObject.Find("Rain");
		// Key 5 toggles these three renderers rather than their objects, so the roads stop drawing
		// but stay active.
		roadRenderers = new MeshRenderer[3];
		roadRenderers[0] = GameObject.Find("parking lots").GetComponent<MeshRenderer>();
		roadRenderers[1] = GameObject.Find("polySurface159").GetComponent<MeshRenderer>();
		roadRenderers[2] = GameObject.Find("polySurface160").GetComponent<MeshRenderer>();
		cityWall = GameObject.Find("CityWall");
	}

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Alpha1))
        { buildings.SetActive(!buildings.activeSelf); }
        if(Input.GetKeyDown(KeyCode.Alpha2))
        { environment.SetActive(!environment.activeSelf); }
		if(Input.GetKeyDown(KeyCode.Alpha3))
		{ cityFog.SetActive(!cityFog.activeSelf); }
		if(Input.GetKeyDown(KeyCode.Alpha4))
		{ rain.SetActive(!rain.activeSelf); }
		if(Input.GetKeyDown(KeyCode.Alpha5))
		{ foreach(MeshRenderer r in roadRenderers) { r.enabled = !r.enabled; } }
		if(Input.GetKeyDown(KeyCode.Alpha6))
		{ cityWall.SetActive(!cityWall.activeSelf); }

        if(Input.GetKeyDown(KeyCode.Alpha7))
        {
            // The reference is cached because GameObject.Find and FindGameObjectWithTag don't
            // return inactive objects; without the cache, a second press could not reactivate the
            // player.
            if(jaeger == null) jaeger = GameObject.FindGameObjectWithTag("Player");
            jaeger.SetActive(!jaeger.activeSelf);
		}
		if(Input.GetKeyDown(KeyCode.Alpha8))
		{
			// A leading slash searches from the hierarchy root, here for an instantiated
			// Jaeger_New prefab and its Graphics child.
			if(jaegerGraphics == null) jaegerGraphics = GameObject.Find("/Jaeger_New(Clone)/Graphics");
			jaegerGraphics.SetActive(!jaegerGraphics.activeSelf);
		}
    }
}
