/*
 * Holds authored flight paths made of FlyingPosition nodes. It also hands out a random child
 * transform from a list built on first use, and draws each path in red in the editor.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyingPositions : MonoBehaviour {
	Transform _trans;
	Transform trans
	{
		get
		{
			if (_trans == null)
			{
				_trans = transform;
			}
			return _trans;
		}
	}

	public List<FlyingPath> paths = new List<FlyingPath>();

	[System.Serializable]
	public class FlyingPath
	{
		public List<FlyingPosition> nodes = new List<FlyingPosition>();
	}

	List<Transform> _positions;
	List<Transform> positions
	{
		get
		{
			// Built once on first use, so children added later are not included.
			if (_positions == null)
			{
				_positions = new List<Transform>();
				foreach (Transform child in transform)
				{
					_positions.Add(child);
				}
			}
			return _positions;
		}
	}

	public Transform GetFlyingPosition()
	{
		return Arrays.PickRandom(positions);
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		foreach (FlyingPath path in paths)
		{
			for (int i = 0; i < path.nodes.Count; i++)
			{
				// Joins each node to the next, so n nodes draw n-1 lines and a single node draws
				// none.
				if (i < path.nodes.Count -1)
				{
					FlyingPosition one = path.nodes[i];
					FlyingPosition two = path.nodes[i+1];
					Gizmos.DrawLine(one.transform.position, two.transform.position);
				}
			}
		}
	}
}
