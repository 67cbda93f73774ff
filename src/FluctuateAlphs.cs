/*
 * Flickers this renderer's _TintColor alpha forever. Each step picks a random alpha between
 * minAlpha and maxAlpha, keeps the original RGB, and waits a random minTime to maxTime seconds.
 */
using UnityEngine;
using System.Collections;

public class FluctuateAlphs : MonoBehaviour {
	public float minAlpha;
	public float maxAlpha;
	public float minTime;
	public float maxTime;
	
	Material mat;
	Color col;
	void Start () {
		mat = renderer.material;
		col = mat.GetColor("_TintColor");
		StartCoroutine(Flux());
	}

	IEnumerator Flux() {
		while(true) {
			mat.SetColor("_TintColor", new Color(col.r, col.g, col.b, Random.Range(minAlpha, maxAlpha)));
			yield return new WaitForSeconds(Random.Range(minTime, maxTime));
		}
	}
}
