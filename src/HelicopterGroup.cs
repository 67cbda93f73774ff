/*
 * Flies a helicopter group along one randomly chosen waypoint path and then removes it. Awake
 * finds the FlyingPositions by tag and picks a path. Update moves to the next node once the
 * current one is within minimumRange horizontally and steers rootTransform there with FlyTo. After
 * the last node it destroys the group and raises the path-finished event.
 */
using UnityEngine;

public class HelicopterGroup : MonoBehaviour {

	public Transform rootTransform;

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

	FlyingPositions flyingPositions;
	Transform nextFlyingPos = null;
	FlyingPositions.FlyingPath currentPath;

	public float flyingSpeed = 10;
	public float minRotationSpeed = 0.5f;
	public float maxRotationSpeed = 2f;
	public float maxBank = 1;

	float bank;

	int pathIndex = -1;

	public float minimumRange = 5;

	public void FlyTo(Vector3 flyingTarget)
	{
		Vector3 rot = Math.FlattenY(flyingTarget - rootTransform.position);
		float distance = (flyingTarget - rootTransform.position).magnitude;
		float maxDist = 500;
		// t is 1 at the target and falls to 0 at 500 units or more; at 250 units it is 0.5.
		float t = 1- Mathf.Clamp(distance/maxDist, 0,1);

		// The turn rate grows as the target nears, but never drops below minRotationSpeed. With
		// defaults at t 0.5 the rate is 1.
		float rotSpeed = Mathf.Clamp(maxRotationSpeed * t , minRotationSpeed, maxRotationSpeed);

		Vector3 target = Vector3.Slerp(rootTransform.forward, rot, Time.deltaTime * rotSpeed);

		rootTransform.forward = target;
		// The group moves forward at constant speed whatever the distance.
		rootTransform.position += rootTransform.forward * flyingSpeed * Time.deltaTime;

		Vector3 lookTarget = flyingTarget;
		lookTarget.y = rootTransform.position.y;

		// Positive when the flattened target lies to the left of the group.
		float bankAmount = Vector3.Dot(rot.normalized, -rootTransform.right);
		// The bank eases toward maxBank times that amount. Far away t is near 0, so the bank
		// barely changes.
		bank = Mathf.Lerp(bank, maxBank * bankAmount, Time.deltaTime * 1 * t);
		rootTransform.RotateAround(rootTransform.forward, bank);

		// climb/descend towards the target
		float offset = flyingTarget.y - rootTransform.position.y;
		// Closes a t-scaled share of the height gap each second, so far targets barely change
		// altitude.
		rootTransform.position += new Vector3(0, offset, 0) * Time.deltaTime * t;
	}

	bool IsCloseEnough()
	{
		if (nextFlyingPos == null)
		{
			return false;
		}

		// Only horizontal distance counts, so a height difference does not stop a node from being
		// reached.
		if (Math.FlattenY(nextFlyingPos.position - trans.position).sqrMagnitude < minimumRange * minimumRange)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	void OnDrawGizmos()
	{
		if (nextFlyingPos == null)
		{
			return;
		}

		Gizmos.DrawLine(trans.position, nextFlyingPos.position);
	}

	// Use this for initialization
	void Awake () {
		flyingPositions = GameObject.FindGameObjectWithTag("FlyingPositions").GetComponentInChildren<FlyingPositions>();
		if (flyingPositions == null)
		{
			Debug.LogError("flyingPositions not found!");
			return;
		}

		PickRandomPath();
	}

	// Update is called once per frame
	void Update () {
		if (nextFlyingPos == null || IsCloseEnough())
		{
			// pathIndex starts at -1, so the first Update picks node 0.
			pathIndex++;
			if (pathIndex >= currentPath.nodes.Count)
			{
				Destroy(gameObject);
				// Destroy takes effect at the end of the frame, so the Entity child can still be
				// found here.
				GameEvents.OnHelicopterFinishedPath(gameObject.GetComponentInChildren<Entity>());
				return;
			}

			nextFlyingPos = currentPath.nodes[pathIndex].transform;
		}

		FlyTo(nextFlyingPos.position);
	}

	void PickRandomPath()
	{
		int index = Random.Range(0, flyingPositions.paths.Count);
		currentPath = flyingPositions.paths[index];
		Debug.Log("I chose for path: " + index);
	}
}
