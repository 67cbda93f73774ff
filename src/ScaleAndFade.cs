/*
 * Grows an effect from minScale to maxScale over scaleTime while fading both materials' tint alpha
 * to zero over the final fadeTime, then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class ScaleAndFade : MonoBehaviour {
	
	public float scaleTime;
	public float minScale;
	public float maxScale;
	public float fadeTime;
	
	Transform trans;
	public Renderer difRender;
	public Renderer refRender;
	
	Material difMat;
	Material refMat;
	
	void Start() 
	{
		difMat = difRender.material;
		refMat = refRender.material;
		trans = transform;
		StartCoroutine(ScaleImpl());
		StartCoroutine(FadeImpl());
	}
	
	IEnumerator ScaleImpl() 
	{
		Timer t = new Timer(scaleTime);
		while(t)
		{
			trans.localScale = Vector3.one * Mathf.Lerp(minScale, maxScale, t.progress);
			yield return null;
		}
	}

	IEnumerator FadeImpl()
	{
		// Starting at scaleTime minus fadeTime makes both phases end together: with 1 and 0.3 the
		// fade starts at 0.7.
		yield return new WaitForSeconds(scaleTime - fadeTime);
		Timer t = new Timer(fadeTime);
		Color difMatCol = difMat.GetColor("_TintColor");
		Color refMatCol = refMat.GetColor("_TintColor");
		
		float difMatA = difMat.GetColor("_TintColor").a;
		float refMatA = refMat.GetColor("_TintColor").a;
		while(t)
		{
			// Only alpha changes; red, green and blue keep their starting values.
			difMat.SetColor("_TintColor", new Color(difMatCol.r, difMatCol.g, difMatCol.b, Mathf.Lerp(difMatA, 0, t.progress)));
			refMat.SetColor("_TintColor", new Color(refMatCol.r, refMatCol.g, refMatCol.b, Mathf.Lerp(refMatA, 0, t.progress)));
			yield return null;
		}
		
		Destroy(gameObject);
	}
}
