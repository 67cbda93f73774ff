/*
 * Shows a pulsing minimap marker while its DamageCollider takes hits. Each hit restarts Pulse. The
 * first pulse after a quiet spell registers the marker, and a pulse that runs to its end
 * unregisters it, so steady hits keep it visible. beingAttacked tracks registration, so OnDestroy
 * unregisters only when needed.
 */
using UnityEngine;
using System.Collections;

public class BeingAttackedMarker : MonoBehaviour, MiniMapMarker
{
	const float PULSE_DURATION = 0.5f;

	public Vector2 _size = new Vector2(75, 75);
	public float _rotation;
	public Texture2D _texture;

	public DamageCollider collider;

	Transform trans;
	MiniMap map;
	float scale = 1;

	bool beingAttacked;

	public Vector3 position
	{
		get
		{
			return trans.position;
		}
	}
	
	public Vector2 size
	{
		get
		{
			return _size * scale;
		}
	}
	
	public float rotation
	{
		get
		{
			return _rotation;
		}
	}
	
	public Texture2D texture
	{
		get
		{
			return _texture;
		}
	}

	public bool pointInDirection
	{
		get
		{
			return false;
		}
	}
	
	void Awake()
	{
		trans = transform;
		
		map = Hierarchy.GetComponentWithTag<MiniMap>();
		if (map == null)
		{
			Debug.LogWarning("Cant find the minimap");
		}

		collider.onHit.Subscribe(OnHit);
	}

	void OnHit(DamageInfo di)
	{
		// Stopping and starting by name keeps at most one Pulse running. StopCoroutine with a
		// string only stops coroutines that were started by name.
		StopCoroutine("Pulse");
		StartCoroutine("Pulse");
	}
	
	IEnumerator Pulse()
	{
		// A restart cuts the previous pulse off before its UnRegister, so the marker is still
		// registered and is not added again.
		if (!beingAttacked)
		{
			Register();
		}
		beingAttacked = true;

		scale = 0;
		Timer t = new Timer(PULSE_DURATION);
		while (t)
		{
			scale = Mathf.PingPong(t.progress, PULSE_DURATION) * 2;
			yield return null;
		}

		beingAttacked = false;
		UnRegister();
	}

	void Register()
	{
		if (map != null)
		{
			map.RegisterMarker(this);
		}
	}

	void UnRegister()
	{
		if (map != null)
		{
			map.UnRegisterMarker(this);
		}
	}
	
	void OnDestroy()
	{
		if (beingAttacked)
		{
			UnRegister();
		}
		collider.onHit.Unsubscribe(OnHit);
	}
}
