/*
 * Colors the wall gray when it starts.
 */
using UnityEngine;

public class GA_ExampleWall : MonoBehaviour {

	void Start () {
		renderer.material.color = Color.gray;
	}
}
