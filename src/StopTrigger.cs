/*
 * Eases a FollowSpline found in the parents to zero speed while a player entity is inside this
 * trigger, and back to full speed when it leaves, over 0.4 seconds. Awake first stops the trigger
 * from hitting its own entity's colliders.
 */
using UnityEngine;
using System.Collections;

public class StopTrigger : MonoBehaviour {
	private FollowSpline spline;
	
	public StopTrigger() {
	}

	void Awake() {
		spline = Hierarchy.GetComponentInParents<FollowSpline>(transform);

		Collider[] cs = Hierarchy.GetComponentInParents<Entity>(transform).GetComponentsInChildren<Collider>();
		foreach(Collider c in cs) {
			if (c != collider) {
				Physics.IgnoreCollision(c, collider);
			}
		}
	}

	void OnTriggerEnter(Collider c) {
		var entity = Hierarchy.GetComponentInParents<Entity>(c.transform);
		if (entity.type == EntityType.Player) {
			// Stops any running fade first, so two fades never fight over speedFraction.
			StopCoroutine("FadeImpl");
			StartCoroutine("FadeImpl", 0f);
		}
	}

	void OnTriggerExit(Collider c) {
		var entity = Hierarchy.GetComponentInParents<Entity>(c.transform);
		if (entity.type == EntityType.Player) {
			StopCoroutine("FadeImpl");
			StartCoroutine("FadeImpl", 1f);
		}
	}

	IEnumerator FadeImpl(float to) {
		Timer t = new Timer(0.4f);
		float from = spline.speedFraction;
		while(t) {
			spline.speedFraction = Mathf.Lerp(from, to, t.progress);
			yield return null;
		}
		// Sets the exact target, since the last loop step may stop before progress reaches 1.
		spline.speedFraction = to;
	}
}
