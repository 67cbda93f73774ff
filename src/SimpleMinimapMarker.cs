/*
 * Minimap marker that exposes its inspector values and current position through MiniMapMarker,
 * registering with the tagged MiniMap in Awake and unregistering when destroyed.
 */
using UnityEngine;

public class SimpleMinimapMarker : MonoBehaviour, MiniMapMarker {
	public Vector2 _size = new Vector2(75, 75);
	public float _rotation;
	public Texture2D _texture;
	public bool _pointInDirection;

	private Transform trans;
	private MiniMap map;

    public Vector3 position {
		get { return trans.position;}
	}

	public Vector2 size { 
		get { return _size; }
	}

	public float rotation { 
		get { return _rotation; }
	}

	public Texture2D texture { get { return _texture; } }

	public bool pointInDirection { get { return _pointInDirection; } }

	void Awake () {		
		// Cached so the position getter reads this Transform directly.
		trans = transform;

		map = Hierarchy.GetComponentWithTag <MiniMap>();
		// Without a map only a warning is logged; the marker stays unregistered and OnDestroy does
		// nothing.
		if (map == null) {
			Debug.LogWarning("Cant find the minimap");
		} else {
			map.RegisterMarker(this);
		}
	}

	void OnDestroy() {
		if (map != null) {
			map.UnRegisterMarker(this);
		}
	}
}
