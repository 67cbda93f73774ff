/*
 * Spins a yellow target until a Ball hits it, then adds 10 points through GA_ExampleHighScore and
 * flashes the target green for half a second.
 */
using UnityEngine;
using System.Collections;

public class GA_ExampleTarget : MonoBehaviour {
	bool _hit;

	public float SpinSpeed = 0.5f;
	
	void Start () {
		renderer.material.color = Color.yellow;
	}
	
	void Update () {
		if (!_hit) {
			rigidbody.AddTorque(Vector3.forward*SpinSpeed);
		}
	}

	/// <summary>
	/// While _hit is true, spinning torque stops and further hits are ignored.
	/// </summary>
	IEnumerator FlashColor(float duration) {
		_hit = true;
		renderer.material.color = Color.green;
		yield return new WaitForSeconds(duration);
		_hit = false;
		renderer.material.color = Color.yellow;
	}
	
	void OnCollisionEnter( Collision collision ) {
		// The _hit check means repeated contacts during the 0.5 second flash score only once.
		if (collision.gameObject.name.Equals("Ball") && !_hit) {
			GA_ExampleHighScore.AddScore(10, gameObject.name, collision.transform.position);
			StartCoroutine(FlashColor(0.5f));
		}
	}
}
