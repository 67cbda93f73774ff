/*
 * Animates a beam in three phases. It grows from nothing to full width and length while its tint
 * brightens, then holds for lifeTime. It then narrows to zero width at full length while fading,
 * and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PLasmaBeam : MonoBehaviour {	

	public float targetLength = 200;
	
	public float minWidthScale = 0.2f;
	public float maxWidthScale = 4;
	
	public float scaleTime = 1;
	public float lifeTime = 0.2f;
	public float fadeOutTIme = 1;
	
	public Color fullColor;
	public Color fadeColor;
	
	public Transform trans;
	
	Renderer[] rennies;
	
	List<Material> mats = new List<Material>();
	
	const float originalLength = 45;
	
	void Start() 
	{
		rennies = gameObject.GetComponentsInChildren<Renderer>();
		foreach(Renderer r in rennies)
		{
			// Renderer.material gives each renderer its own material instance, so tinting here
			// leaves the shared assets unchanged.
			mats.Add(r.material);
		}
		StartCoroutine(Blast());
	}
	
	IEnumerator Blast()
	{
		Timer t = new Timer(scaleTime);
		while(t)
		{
			// The length scale is targetLength over originalLength, e.g. 200/45 ≈ 4.44.
			trans.localScale = Vector3.Lerp(Vector3.zero, new Vector3(maxWidthScale, maxWidthScale, targetLength/originalLength), t.progress);
			
			foreach(Material m in mats)
			{
				m.SetColor("_TintColor", Color.Lerp(fadeColor, fullColor, t.progress));
			}
			
			yield return null;
		}
		yield return new WaitForSeconds(lifeTime);
		
		Timer t2 = new Timer(fadeOutTIme);
		while(t2)
		{
			trans.localScale = Vector3.Lerp(new Vector3(maxWidthScale, maxWidthScale, targetLength/originalLength), new Vector3(0, 0, targetLength/originalLength), t2.progress);
			
			foreach(Material m in mats)
			{
				m.SetColor("_TintColor", Color.Lerp(fullColor, fadeColor, t2.progress));
				// Fade-out also sets _Color, so materials using either colour property fade.
				m.SetColor("_Color", Color.Lerp(fullColor, fadeColor, t2.progress));
			}
			
			yield return null;
		}
		
		Destroy(gameObject);
	}
}
