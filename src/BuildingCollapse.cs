/*
 * Collapses a building when a collider tagged with one of interactionTags enters its trigger. It
 * raises onCollaps, pulses a camera shake that weakens with camera distance, spawns an impact
 * effect and debris pushed outward, and removes its own colliders. After a short delay it sinks
 * the building by height over 0.6 seconds while tumbling it. InitializeBroken jumps straight to
 * the collapsed pose. Start must run before DoSpawn so the cached shake magnitudes exist.
 */
using UnityEngine;
 using System.Collections; 
using System.Collections.Generic;

 public class BuildingCollapse : MonoBehaviour 
 {
	public float debrisSpawnRadius;
    public int debrisAmount;
	public GameObject[] debrisPieces;
	public GameObject impactEffect;
	public ShakeSettings settings;
	public AdditiveShakeCam camShake;
	public float minShakeDist;
	public float maxShakeDist;
	public Transform effectPos;
	public Transform building;
	public float height;
	public GameObject rubble;
	
	public List<string> interactionTags = new List<string>(); 
	Collider[] cols;

	public event System.Action onCollaps = delegate { };
	#region Initialze
	void Start()
	{

		// The original magnitudes are cached so each DoSpawn scales from them and not from an
		// already scaled value.
		cachMagX = settings.xAxisSettings.magnitude;
		cachMagY = settings.yAxisSettings.magnitude;
		cachMagAng = settings.angleSettings.magnitude;
		cols = GetComponentsInChildren<Collider> ();
	} 
	#endregion

	void OnTriggerEnter(Collider col) 
	{
		// A tag that appears twice in interactionTags triggers the collapse twice for one
		// collider.
		foreach (string tag in interactionTags) 
		{
			if (col.tag == tag) 
			{
				DoSpawn(effectPos.position, effectPos.up, Vector3.Distance(Camera.main.transform.position, effectPos.position));
				StartCoroutine(MoveDown());
				// Removing every collider on this object and its children stops later contacts
				// from starting the collapse again.
				foreach (Collider c in cols) {
					Destroy (c);
				}
			}
		}
	}


	
	#region Spawning
    float cachMagX;
	float cachMagY;
	float cachMagAng;
    float shakeFrac;

	public void DoSpawn(Vector3 pos, Vector3 normal, float dist)
	{
		onCollaps();
        // Example: with minShakeDist 10, maxShakeDist 100 and dist 60, the clamp gives 50 and
        // shakeFrac is 0.5. Any dist at or under 10 gives 1, and any dist of 110 or more gives 0.
        shakeFrac = 1f - (Mathf.Clamp((dist-minShakeDist), 0, maxShakeDist)/maxShakeDist);
        settings.xAxisSettings.magnitude =cachMagX * shakeFrac;
		settings.yAxisSettings.magnitude =cachMagY * shakeFrac;
		settings.angleSettings.magnitude =cachMagAng * shakeFrac;
		camShake.DoPulseShake(settings);
		Instantiate (impactEffect, pos, effectPos.rotation);
		for (int i = 0; i < debrisAmount; i++)
		{
			// Get a random position inside of a sphere the size of debrisSpawnRadius.
			Vector3 randomInSphere = Random.insideUnitSphere * debrisSpawnRadius;
			// Get a random position inside the sphere at the position defined.
			Vector3 randomPosition = pos + randomInSphere;
			// Define a new gameObject, picking a random prefab to Instantiate.
			GameObject go = Instantiate( debrisPieces[ Random.Range ( 0 , debrisPieces.Length ) ] ,randomPosition, Quaternion.LookRotation(normal)) as GameObject;
			// Each debris prefab needs a Rigidbody. The push is an instant velocity change from
			// half the building height above the impact point, and it reaches twice the spawn
			// radius.
			go.rigidbody.AddExplosionForce(30, pos+(Vector3.up*height/2), debrisSpawnRadius*2, 0f, ForceMode.VelocityChange);
		}
	}
	#endregion

	IEnumerator MoveDown()
	{
		// The building starts sinking 0.2 seconds after impact.
		yield return new WaitForSeconds (0.2f);
		Vector3 iPos = building.position;
		Vector3 mPos = iPos;
		Instantiate (rubble, iPos, effectPos.rotation);
		mPos.y -= height;
		var t = new Timer (0.6f);
		while (t) {
			building.position = Vector3.Lerp(iPos, mPos, t.progress);
			// It tumbles 20, 10 and 10 degrees per second about x, y and z while sinking.
			building.eulerAngles += new Vector3(20 *  Time.deltaTime, 10 *  Time.deltaTime, 10 * Time.deltaTime);
			yield return null;
		}
		camShake.RemoveCam ();
	}
	/// <summary>
	/// Puts the building straight into a sunk, tilted pose with rubble, with no shake, debris or
	/// event.
	/// </summary>
	public void InitializeBroken()
	{
		Vector3 iPos = building.position;
		Vector3 mPos = iPos;
		mPos.y -= height;
		building.position = mPos;
		building.eulerAngles += new Vector3(Random.Range(5f,20f), Random.Range (5f,10f), Random.Range (5f,10f));
		Instantiate (rubble, iPos, effectPos.rotation);
	}
}
