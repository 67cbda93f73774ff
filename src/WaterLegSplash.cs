/*
 * Keeps a splash effect under a named leg bone at a fixed water height, and plays it unless the
 * current mission is on the excluded list.
 */
using UnityEngine;
using System.Collections.Generic;

public class WaterLegSplash : MonoBehaviour
{
	public ParticleSystem sys;
	public string boneName;
	
	public const float WATER_HEIGHT = -17f;
	
	Transform bone;
	Transform trans;
	
	public List<Missions.MissionType> cannotActivateIn = new List<Missions.MissionType>();
	
	bool activatable = true;
	
	void Awake() 
	{
		trans = transform;
		LimbLookup ll = Hierarchy.GetComponentInParents<LimbLookup>(trans);
		bone = ll.GetLimb(boneName);
	}
	
	void LateUpdate()
	{
		// LateUpdate runs after animation, so the bone position read here is this frame's.
		trans.position = bone.position;
		trans.rotation = Quaternion.LookRotation(Vector3.up, Vector3.forward);
		trans.position = new Vector3(trans.position.x, WATER_HEIGHT, trans.position.z);
	}
	
	void Start()
	{
		if(cannotActivateIn.Contains(CurrentMission.missionType))
		{
			activatable = false;
			sys.Stop();
		}
	}
	
	void Update() 
	{
		if(!activatable)
			return;
		
		// The mission is rechecked every frame, and once it is excluded the effect never restarts.
		if(cannotActivateIn.Contains(CurrentMission.missionType))
		{
			activatable = false;
			sys.Stop();
			return;
		}
			
		// Restarts the system whenever it has finished playing.
		if(!sys.isPlaying)
		{	
			sys.Play();
		}	
	}
}
