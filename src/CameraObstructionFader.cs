/*
 * Each frame after the player robot enters the scene, casts rays both ways between this transform
 * and the robot's head, or a point straight ahead, and swaps every renderer of buildings in the
 * way to a replacement shader. Renderers no longer hit get their original shaders back from a
 * material-to-shader lookup. The contained list holds what is currently swapped, while newList,
 * del and hits are cleared and refilled every frame. Any registered requester forces the
 * point-ahead target instead of the head.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Camera obstruction fader.
/// 
/// Fades a building away when obstructing the robot from camera.
/// </summary>
public class CameraObstructionFader : MonoBehaviour {
	
	Transform _trans;

	private Transform trans {
		get {
			if(_trans == null){
				_trans = transform;
			}
			return _trans;
		}
	}

	public Shader replacementShader;
	public LayerMask layers;
	public float distance = 100;

	Transform target;
	bool run = false;
	List<Renderer> contained = new List<Renderer>();
	List<Renderer> newList = new List<Renderer>();
	List<Renderer> del = new List<Renderer>();
	Dictionary<Material, Shader> lookup = new Dictionary<Material, Shader>();

	private List<RaycastHit> hits = new List<RaycastHit>();

	/// <summary>
	/// Requesters are stored once each; while any remains, castForward is true.
	/// </summary>
	List<MonoBehaviour> _forwardCasters = new List<MonoBehaviour>();
	bool castForward {
		get {
			return _forwardCasters.Count > 0;
		}
	}

	public void DisableCullToRobot(MonoBehaviour requester){
		if(!_forwardCasters.Contains(requester)) {
			_forwardCasters.Add(requester);
		}
	}

	public void EnableCullToRobot(MonoBehaviour requester){
		_forwardCasters.Remove(requester);
	}

	// Use this for initialization
	public void Start () {
		this.run = false;
	}

	void OnEnable() {
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
	}

	public void OnDisable() {
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
	}
	
	void OnPlayerEnteredScene(RobotHandle robo, BundleLoader.BundleHandle bundle) {
		target = robo.boneConnections.bones[RobotPartHandle.PartType.head];
		run = true;
	}

	void Update () {
		if(!run) return;
		
		// With no head bone or any forward requester, targets a point distance units ahead, 100 by
		// default.
		Vector3 targetPos = (target == null || castForward) ? trans.position + trans.forward * distance : target.position;

		newList.Clear();
		del.Clear();
		hits.Clear();

		Vector3 dir = targetPos - trans.position;

		Debug.DrawRay(trans.position, dir, Color.yellow);

		float mag = dir.magnitude;
		dir /= mag;

		hits.AddRange(Physics.RaycastAll(trans.position,    dir, mag, layers));
		// Casting from both ends can report the same collider twice; the Contains check below
		// keeps each renderer once.
		hits.AddRange(Physics.RaycastAll(targetPos, -dir, mag, layers));

		foreach(RaycastHit hit in hits) {
			GameObject obstruction = null;
			BuildingLOD lod = Hierarchy.GetComponentInParents<BuildingLOD>(hit.transform);
			if (lod != null) {
				obstruction = lod.gameObject;
			}
			// When both exist, the LODGroup ancestor wins because it is assigned second.
			LODGroup group = Hierarchy.GetComponentInParents<LODGroup>(hit.transform);
			if (group != null) {
				obstruction = group.gameObject;
			}
			if(obstruction)
			foreach(Renderer r in obstruction.GetComponentsInChildren<Renderer>()) {
				if(!newList.Contains(r) && !(r is ParticleSystemRenderer)) {
					newList.Add(r);
				}
			}
		}

		foreach(Renderer r in newList) {
			// Diffs this frame's set against contained: new renderers are swapped now, missing
			// ones gathered in del and restored after the loop, since contained cannot change
			// while it is iterated.
			if(!contained.Contains(r)) Add (r);
		}
		foreach(Renderer r in contained) {
			if(!newList.Contains(r)) {
				del.Add (r);
			}
		}
		foreach(Renderer r in del) {
			Remove(r);
		}
	}
	
	void Add (Renderer r) {
		contained.Add(r);
		// r.materials gives this renderer's own material instances, so the same objects serve as
		// lookup keys on Remove.
		foreach(Material m in r.materials)
			AddShader(m, replacementShader);
	}

	void Remove(Renderer r) {
		contained.Remove(r);
		// Depends on Add having recorded every material of this renderer in lookup.
		foreach(Material m in r.materials)
			RestoreShader(m, lookup[m]);
	}
	
	private void RestoreShader(Material m, Shader s) {
		m.shader = s;
		lookup.Remove(m);
	}
	
	private void AddShader(Material m, Shader s) {
		lookup.Add(m, m.shader);
		m.shader = s;
	}
}
