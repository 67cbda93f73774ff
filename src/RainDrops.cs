/*
 * Spawns random raindrop prefabs as children of this object for as long as it exists. Each drop
 * appears at a random screen point projected 0.5 units in front of the main camera, after a random
 * wait between minTimeBetween and maxTimeBetween.
 */
using UnityEngine;
using System.Collections;

public class RainDrops : MonoBehaviour {
	public GameObject[] rainDrops;
	public float minTimeBetween;
	public float maxTimeBetween;

	// Use this for initialization
	void Start () {
		StartCoroutine("CreateDrop");
	}

	IEnumerator CreateDrop(){
		while(true){
			yield return new WaitForSeconds(Mathf.Lerp(minTimeBetween, maxTimeBetween, Random.value));
			// The integer form of Range excludes the upper bound, so x and y are whole pixels from
			// 0 to width-1 and height-1.
			float x = Random.Range(0, Screen.width);
			float y = Random.Range(0, Screen.height);
			Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(x, y, 0.5f));
			GameObject drop = Instantiate(rainDrops[Random.Range(0, rainDrops.Length)], pos, transform.rotation) as GameObject;
			drop.transform.parent = transform;
			yield return null;
		}
	}
}
