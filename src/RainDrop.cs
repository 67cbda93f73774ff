/*
 * Slides a drop down its local Y axis by a fixed random step of 0.0002 to 0.0022 units each frame,
 * then destroys it after lifeTime seconds.
 */
using UnityEngine;
using System.Collections;

public class RainDrop : MonoBehaviour {
	float moveSpeed;
	float lifeTime = 10f;
	// Use this for initialization
	void Start () {
		moveSpeed = 0.0002f + Mathf.Lerp(0.0f, 0.002f, Random.value);
		StartCoroutine(WaitAndDestroy());
	}

	IEnumerator WaitAndDestroy(){
		yield return new WaitForSeconds(lifeTime);
		Destroy(gameObject);
	}

	void Update () {
		transform.localPosition -= new Vector3(0f, moveSpeed, 0f);
	}
}
