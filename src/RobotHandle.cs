/*
 * Tracks one robot through loading and instantiation. RobotLoader marks it valid once rigPrefab is
 * set. Instantiate then clones the rig, caches its bone lookup, shader settings and composer, and
 * runs ComposeImpl on the composer to apply colours and then parts. isInstantiated turns true only
 * after composition finishes, and Instantiate may run once per handle.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;

public class RobotHandle : Handle
{
	public bool isValid
	{
		get;
		private set;
	}

	public bool isInstantiated
	{
		get;
		private set;
	}

	/// <summary>
	/// Reads the backing field so that asking for progress before Instantiate returns 0 instead of
	/// throwing.
	/// </summary>
	public float progress
	{
		get {
			if(_composer == null) 
				return 0;
			return composer.progress;
		}
	}

	public GameObject rigPrefab { get; set; }

	private GameObject _gameObject;
	/// <summary>
	/// These getters throw only while the cached field is null and the handle is not instantiated.
	/// Instantiate fills the fields first, so they work during composition even though
	/// isInstantiated is still false.
	/// </summary>
	public GameObject gameObject
	{
		get {
			if(_gameObject == null) 
				CheckInstantiated();
			return _gameObject;
		}
		set {
			_gameObject = value;
		}
	}

	private BoneConnectionLookup _boneConnections;
	public BoneConnectionLookup boneConnections
	{
		get {
			if(_boneConnections == null)
				CheckInstantiated();
			return _boneConnections;
		}
		private set {
			_boneConnections = value;
		}
	}

	private RobotShaderSettings _shaderSettings;
	public RobotShaderSettings shaderSettings
	{
		get {
			if(_shaderSettings == null)
				CheckInstantiated();
			return _shaderSettings;
		}
		private set {
			_shaderSettings = value;
		}
	}

	private RobotComposer _composer;
	public RobotComposer composer
	{
		get {
			if(_composer == null) 
				CheckInstantiated();
			return _composer;
		} 
		private set {
			_composer = value;
		}
	}

	public RobotHandle()
	{
		isValid = false;
	}

	public void MarkValid()
	{
		isValid = true;
	}

	private void CheckInstantiated()
	{
		if(!isInstantiated) throw new Exception("Trying to use a function that requires the handle to be instantiated!");
	}

	private void CheckValid()
	{
		if(!isValid) throw new Exception("Trying to use a function that requires the handle to be instantiated!");
	}

	private IEnumerator ComposeImpl(Hashtable json, bool removeMeshes = false)
	{
		// SetFromJSON returns null, so this waits one frame before the parts start loading.
		yield return shaderSettings.SetFromJSON(json, this);
		yield return composer.ComposeFromJSON(json, this, removeMeshes);
		isInstantiated = true;
	}

	public Coroutine Instantiate(Hashtable json, Transform parent = null, bool removeMeshes = false)
	{
		// With a parent, the robot starts at the parent's world position and rotation.
		if(parent != null)
		{
			return Instantiate(json, parent.position, parent.rotation, parent, removeMeshes);
		}
		return Instantiate(json, Vector3.zero, Quaternion.identity, removeMeshes);
	}

	public Coroutine Instantiate(Hashtable json, Vector3 pos, Quaternion rot, bool removeMeshes)
	{
		return Instantiate(json, pos, rot, null, removeMeshes);
	}

	public Coroutine Instantiate(Hashtable json, Vector3 pos, Quaternion rot, Transform parent = null, bool removeMeshes = false)
	{
		CheckValid();
		if(isInstantiated)
			throw new Exception("A robot handle can only be instantiated once! Make a new handle if you need multiple instances.");

		gameObject = (GameObject)GameObject.Instantiate(rigPrefab, pos, rot);
		if(!gameObject.activeInHierarchy)
		{
			gameObject.SetActive(true);
		}
		// Assigning transform.parent keeps the world pose set at instantiation.
		gameObject.transform.parent = parent;
		boneConnections = gameObject.GetComponentInChildren<BoneConnectionLookup>();
		shaderSettings = gameObject.GetComponentInChildren<RobotShaderSettings>();
		composer = gameObject.GetComponentInChildren<RobotComposer>();
		// Runs on the composer, so the coroutine lives on the new rig.
		return composer.StartCoroutine(ComposeImpl(json, removeMeshes));
	}

	public Coroutine SwapPart(RobotComposer.SetType setType, RobotPartHandle.PartType partType, out RobotPartHandle handle)
	{
		return composer.LoadRobotPart(this, setType, partType, out handle);
	}

	public string ToJSON()
	{
		CheckInstantiated();
		StringBuilder s = new StringBuilder();
		s.Append("{\n");
		shaderSettings.ToJSON(s);
		composer.ToJSON(s);
		s.Append("}\n");
		return s.ToString();
	}
}
