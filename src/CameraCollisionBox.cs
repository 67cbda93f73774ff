/*
 * A trigger volume that tracks how many colliders overlap the camera's box. Awake adds a trigger
 * BoxCollider and a kinematic Rigidbody so trigger callbacks fire. Handlers are told when the view
 * is first compromised and when the last overlapping collider leaves. Create builds the object on
 * a given layer, sizes the box and registers one handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraCollisionBox : MonoBehaviour
{
	public bool isCompromised { get { return inCount > 0; } }

	private BoxCollider box;
	private Rigidbody rigid;
	private int inCount = 0;
	private List<ICameraCollisionHandler> handlers = new List<ICameraCollisionHandler>();

	private void Awake()
	{
		box = gameObject.AddComponent<BoxCollider>();
		rigid = gameObject.AddComponent<Rigidbody>();
		rigid.isKinematic = true;
		
		box.isTrigger = true;
	}

	private void OnTriggerEnter(Collider other)
	{
		// A counter rather than a flag means that when two colliders overlap and one leaves, the
		// view is not reported as cleared.
		if (inCount++ == 0)
		{
			// Notify listeners
			foreach (var handler in handlers)
				handler.OnViewCompromised();
		}
	}
	
	private void OnTriggerExit(Collider other)
	{
		if (--inCount == 0)
		{
			// Notify listeners
			foreach (var handler in handlers)
				handler.OnViewCleared();
		}
	}

	public void SetBox(Vector3 center, Vector3 size)
	{
		box.size = size;
		box.center = center;
	}

	public void IgnoreCollisions(IEnumerable<Collider> colliders)
	{
		foreach (var collider in colliders)
			IgnoreCollisions(collider);
	}

	public void IgnoreCollisions(Collider c)
	{
		if (c.enabled)
			Physics.IgnoreCollision(box.collider, c);
		else
			Debug.LogWarning("Unable to ignore collisions on a disabled collider!", c);
	}

	/// <summary>
	/// Returns false without adding when the handler is already registered, so each handler is
	/// notified once per event.
	/// </summary>
	public bool AddHandler(ICameraCollisionHandler handler)
	{
		var notContained = !handlers.Contains(handler);
		if (notContained)
			handlers.Add(handler);
		return notContained;
	}
	
	public bool RemoveHandler(ICameraCollisionHandler handler)
	{
		return handlers.Remove(handler);
	}

	public static CameraCollisionBox Create(int layer, Vector3 pos, Vector3 sz, ICameraCollisionHandler handler)
	{
		var g = new GameObject("CameraBox");
		g.layer = layer;
		var box = g.AddComponent<CameraCollisionBox>();
		
		box.SetBox(pos, sz);
		box.AddHandler(handler);
		
		return box;
	}
	
	protected void OnDrawGizmosSelected()
	{
		Gizmos.matrix = transform.localToWorldMatrix;
		var c = Color.green;
		c.a = 0.5f;
		Gizmos.color = c;
		Gizmos.DrawWireCube(box.center, box.size);
		c.a /= 4.0f;
		Gizmos.color = c;
		Gizmos.DrawCube(box.center, box.size);
	}
}
