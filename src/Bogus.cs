/*
 * Holds ground and object layer masks and a list of named Brush entries. Each entry gives a
 * prefab, distance and angle ranges, a height offset, a parent transform and two placement flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bogus: MonoBehaviour {
	public LayerMask groundLayers;
	public LayerMask objectLayers;
	
	[HideInInspector]
	public List<Brush> brushes = new List<Brush>();
	
	public enum AngleMode {
		worldAligned,
		cameraAligned,
	}
	
	[System.Serializable]
	public class Brush {
		public string brushName;
		public GameObject prefab;
		public float minDistance;
		public float maxDistance;
		public float minAngle;
		public float maxAngle;
		public float heightOffset;
		public Transform brushDirectory;
		public bool rotateToSurface = true;
		public bool checkObjectCollision = true;
	}
}
