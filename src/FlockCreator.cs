/*
 * Collects flock members as they register; a member added twice appears twice.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlockCreator : MonoBehaviour
{
	readonly List<IFlockMember> members = new List<IFlockMember>();

	public void AddToFlock(IFlockMember member)
	{
		members.Add(member);
	}
}
