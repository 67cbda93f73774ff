/*
 * Starts the ball moving mostly downward with a small random sideways drift, then rescales its
 * velocity to Speed every frame.
 */
using UnityEngine;

public class GA_ExampleBall : MonoBehaviour {

	public float Speed = 1;

	void Start () {
		rigidbody.velocity = new Vector3(Random.value * 0.2f - 0.1f,-1,0) * Speed;
	}
	
	void Update () {
		rigidbody.velocity = rigidbody.velocity.normalized * Speed;
	}
}
