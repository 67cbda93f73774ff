using UnityEngine;
using System.Collections;

public class AwakeMarker : MonoBehaviour, MiniMapMarker
{
	/// <summary>
	/// Shows a minimap marker that pulses twice and then removes itself. Awake registers it with
	/// the MiniMap found by tag and starts Pulse. The map reads size, which scales with the pulse.
	/// When the pulses end the component destroys itself, and OnDestroy unregisters it.
	/// </summary>
	const float PULSE_DURATION = 0.5f;
	const int PULSES = 2;

	public Vector2 _size = new Vector2(75, 75);
	public float _rotation;
	public Texture2D _texture;

	Transform trans;
	MiniMap map;
	float scale = 1;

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
		else
		{
			map.RegisterMarker(this);
		}

		StartCoroutine(Pulse());
	}

	IEnumerator Pulse()
	{
		for (int i = 0; i < PULSES; i++)
		{
			// Each pulse restarts from zero size.
			scale = 0;
			Timer t = new Timer(PULSE_DURATION);
			while (t)
			{
				scale = Mathf.PingPong(t.progress, PULSE_DURATION) * 2;
				yield return null;
			}
		}

		// Removes only this component, not the GameObject. OnDestroy then unregisters it from the
		// map.
		Destroy(this);
	}

	void OnDestroy()
	{
		if (map != null)
		{
			map.UnRegisterMarker(this);
		}
	}
}
