/*
 * Steers the rigidbody sideways from the Horizontal input axis by applying the needed velocity
 * change each frame.
 */
using UnityEngine;

public class GA_ExampleController : MonoBehaviour {

	public float Speed = 1;
	public float MaxVelocityChange = 10;

	void Update () {
		Vector3 targetVelocity = new Vector3(Input.GetAxis("Horizontal"),0,0);
		targetVelocity *= Speed;
		
		Vector3 velocity = rigidbody.velocity;
		Vector3 velocityChange = (targetVelocity - velocity);
		// Caps the change per frame. For example, a target of 5 against a current velocity of -10
		// asks for 15, which is clamped to 10.
		velocityChange.x = Mathf.Clamp(velocityChange.x, -MaxVelocityChange, MaxVelocityChange);
		velocityChange.y = 0;
		velocityChange.z = 0;
		
		rigidbody.AddForce(velocityChange, ForceMode.VelocityChange);
	}
}
