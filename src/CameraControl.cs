/*
 * Drives one camera rig each LateUpdate by blending the poses and fields of view of layered camera
 * scripts, then adding offsets and roll from additive scripts. CrossFade and HardCut create a
 * CameraLayer for a layer number on first use and hand the transition to it. That layer's
 * coroutines change its weight and scripts, and UpdateCamera reads them every frame. Layers stay
 * sorted with higher numbers first, so they claim weight before lower ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraControl : MonoBehaviour {

	public Camera mainCamera;
	/// <summary>
	/// Collected once in Awake from the main camera and its children, itself included; every one
	/// gets the blended field of view.
	/// </summary>
	Camera[] allCameras;
	
	public CameraScript mainScript;
	public AdditiveCameraScript defaultAdditiveScript;
	
	public List<CameraLayer> layers = new List<CameraLayer>();
	/// <summary>
	/// Maps layer numbers to the same CameraLayer objects held in layers, so lookups don't scan the
	/// list.
	/// </summary>
	Dictionary<int,CameraLayer> layerIndex = new Dictionary<int, CameraLayer>();
	
	List<AdditiveCameraScript> additiveCameraScripts = new List<AdditiveCameraScript>();
	
	public bool updateAutomatically = true;
	
	protected void Awake(){
		if( mainCamera == null ){
			mainCamera = camera;
		}
		allCameras = mainCamera.GetComponentsInChildren<Camera>();
	}
	
	protected IEnumerator Start(){
		if(mainScript){
			HardCut(mainScript);
		}
		
		if(defaultAdditiveScript){
			AddAdditiveCamera(defaultAdditiveScript);
		}
		
		// Disabling for one frame skips LateUpdate, so the first automatic UpdateCamera runs a
		// frame after the initial cut and additive script are set up.
		enabled = false;
		yield return null;
		enabled = true;
	}
	
	protected void LateUpdate(){
		if(updateAutomatically){
			UpdateCamera();
		}
	}
	
	public void AddAdditiveCamera(AdditiveCameraScript c){
		additiveCameraScripts.Add(c);
	}
	
	public void RemoveAdditiveCamera(AdditiveCameraScript c){
		additiveCameraScripts.Remove(c);
	}
	
	public Coroutine CrossFade(CameraScript script, float duration, int layer, EasingType t, bool useTimeScale){
		CameraLayer theLayer = null;
		
		if(!layerIndex.TryGetValue(layer,out theLayer)){
			theLayer = CreateLayer(layer);
		}
		
		return theLayer.CrossFade(script,duration,t,useTimeScale);
	}
	
	public Coroutine CrossFade(CameraScript script, float duration){
		return CrossFade(script,duration,0,EasingType.none, true);
	}
	public Coroutine CrossFade(CameraScript script, float duration, int layer){
		return CrossFade(script,duration,layer,EasingType.none, true);
	}
	public Coroutine CrossFade(CameraScript script, float duration, EasingType t){
		return CrossFade(script,duration,0,t, true);
	}
	
	public Coroutine HardCut(CameraScript script, int layer){
		CameraLayer theLayer = null;
		
		if(!layerIndex.TryGetValue(layer,out theLayer)){
			theLayer = CreateLayer(layer);
		}
		
		return theLayer.HardCut(script);
	}
	
	public Coroutine HardCut(CameraScript script){
		return HardCut(script,0);
	}
	
	/// <summary>
	/// Sorts by descending layerNumber, e.g. layers 0, 5, 2 become 5, 2, 0.
	/// </summary>
	static int CompareCameraLayers( CameraLayer a,  CameraLayer b){
		return b.layerNumber.CompareTo(a.layerNumber);
	}
	
	CameraLayer CreateLayer(int i){
		CameraLayer theLayer = new CameraLayer(this,i);
		layers.Add(theLayer);
		layers.Sort(CompareCameraLayers);
		layerIndex.Add(i,theLayer);
		return theLayer;
	}
	
	/// <summary>
	/// Does nothing for an unknown number; coroutines the layer started on this component keep
	/// running.
	/// </summary>
	public void RemoveLayer(int i){
		if(layerIndex.ContainsKey(i)){
			CameraLayer theLayer = layerIndex[i];
			layerIndex.Remove(i);
			layers.Remove(theLayer);
		}
	}
	
	public void UpdateCamera(){
		
		Vector3 pos = mainCamera.transform.position;
		Vector3 fwd = mainCamera.transform.forward;
		Vector3 right = mainCamera.transform.right;
		Vector3 up = mainCamera.transform.up;
		
		Vector3 combinedPos = Vector3.zero;
		Vector3 combinedFwd = Vector3.zero;
		Vector3 combinedUp = Vector3.zero;
		
		float fov = mainCamera.fieldOfView;
		float combinedFOV = 0;
		
		float totalWeight = 0;
		
		foreach(CameraLayer l in layers){
			
			Vector3 lPos = pos;
			Vector3 lFwd = fwd;
			Vector3 lUp = up;
			float lFOV = fov;
			
			// Caps the layer's weight at what is left of 1: with 0.7 already used and a weight of
			// 0.5, Min gives -0.2 and w becomes 0.3, which fills the total to 1 and ends the loop.
			float w = Mathf.Clamp01(l.weight+Mathf.Min(1f-(totalWeight+l.weight),0f));
			
			if(w > 0){
				totalWeight += w;
				
				// Each layer starts from the camera's current pose, which stays in place for
				// whatever its scripts leave unset.
				l.GetPositionAndLookVector(ref lPos,ref lFwd,ref lUp,ref lFOV);
				
				combinedPos += lPos * w;
				combinedFwd += lFwd * w;
				combinedUp += lUp * w;
				combinedFOV += lFOV * w;
			}
			
			if(totalWeight >= 1f)
				break;
		}
		
		// The camera's own pose fills any weight the layers left, e.g. a total of 0.4 keeps 60% of
		// the current position.
		pos = pos * (1f - totalWeight) + combinedPos;
		fwd = fwd * (1f - totalWeight) + combinedFwd;
		up = up * (1f - totalWeight) + combinedUp;
		fov = fov * (1f - totalWeight) + combinedFOV;
		
		Vector3 offset = Vector3.zero;
		float roll = 0f;
		
		// Additive scripts accumulate into the shared offset and roll in list order; destroyed
		// entries fail the Unity null check and are skipped.
		foreach( AdditiveCameraScript c in additiveCameraScripts){
			if(c){
				c.GetPositionOffset(ref offset,fwd,up,ref roll);
			}
		}
		
		// Offset x moves along the right vector read before this frame's blend and y along the
		// blended up; offset z is not used.
		pos += offset.x * right;
		pos += offset.y * up;
		
		mainCamera.transform.position = pos;
		
		// A zero forward, e.g. two opposite directions blended at equal weight, gives no valid
		// look rotation, so the previous rotation is kept.
		if(fwd.magnitude != 0)
			mainCamera.transform.rotation = Quaternion.LookRotation(fwd,up);
		
		// Roll is added after the look rotation, as an extra twist around the view axis.
		mainCamera.transform.localEulerAngles += Vector3.forward * roll;
		
		foreach(Camera c in allCameras){
			c.fieldOfView = fov;
		}
		
	}
	
	
	
}
