/*
 * Declares the read-only position, size, rotation, texture and pointing flag each marker exposes.
 */
using UnityEngine;

public interface MiniMapMarker
{
	Vector3 position { get; }
	Vector2 size { get; }
	float rotation { get; }
	Texture2D texture { get; }
	bool pointInDirection { get; }
}
