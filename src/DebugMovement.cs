/*
 * Records this object's position every LateUpdate into a queue capped at 2000 entries, dropping
 * the oldest, and draws the trail as joined gizmo lines when selected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class DebugMovement : MonoBehaviour {
	const int QUEUE_SIZE = 2000;
	Queue<Vector3> queue = new Queue<Vector3>(QUEUE_SIZE);
	void LateUpdate() {
		if(queue.Count >= QUEUE_SIZE)
			queue.Dequeue();
		queue.Enqueue(transform.position);
	}

	void OnDrawGizmosSelected() {
		Vector3 last = Vector3.zero;
		bool first = true;

		foreach(var pos in queue) {
			if(!first) Gizmos.DrawLine(last, pos);
			first = false;
			last = pos;
		}
	}
}
