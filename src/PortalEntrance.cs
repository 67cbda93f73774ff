/*
 * Loads a mission scene bundle, renders that scene through an exit camera onto the portal mesh,
 * and raises scene-change events when the player camera passes through. Awake disables the
 * component and hides child renderers, colliders and audio players while recording their states.
 * Initialize waits for the player loader and turns on the portal collider. Load either starts
 * LoadImpl or, if OnLoadedMission already supplied a handle, reactivates that scene and plays the
 * warp-in. InitializeVariablesFromScene gives the exit camera a render texture and re-enables the
 * component, after which each LateUpdate checks for a pass-through, mirrors the player camera onto
 * the exit camera and renders it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PortalEntrance : MonoBehaviour {
	#region Nested types
	#endregion


	#region Inspector
	
	public GameObject mysticalSpace;
	public MeshFilter portalGeometry;
	public string sceneName;

	public Missions.MissionType type = Missions.MissionType.Mission2;
	#endregion


	#region Private Variables
	/// <summary>
	/// Name passed to the bundle loader is sceneName with the prefix "scene_", so "forest" becomes
	/// "scene_forest".
	/// </summary>
	string realSceneName { get { return "scene_" + sceneName; } }

	PortalExit targetExit;
	
	Camera targetCamera;	// The player camera looking through me
	Camera exitCamera;		// The camera looking out of my exit
	
	Mesh portalMesh;								// Mesh used for the portal.

	Transform portalTransform;
	Bounds screenBounds;
	Renderer portalRenderer;

	/// <summary>
	/// Read only by OnDrawGizmos to place the frustum lines it draws.
	/// </summary>
	float l, r, t, b, n;
	
	SphereCollider portalTrigger;
	/// <summary>
	/// CheckTeleport never sets this back to true, so the pass-through fires only once per instance
	/// and LateUpdate stops rendering afterwards.
	/// </summary>
	bool visible = true;								// When was set to false once the character enter the portal.

	PortalVisual visual;
	
	/// <summary>
	/// Set either through LoadBundle's out parameter in LoadImpl or by the first OnLoadedMission
	/// broadcast.
	/// </summary>
	BundleLoader.BundleHandle _sceneHandle;

	GameJaegerLoader robotLoader;
	BundleLoader bundleLoader;
	#endregion


	#region Properties
	public BundleLoader.BundleHandle sceneHandle { get { return _sceneHandle; } }
	/// <summary>
	/// available turns true in InitializeVariablesFromScene, readyToLoad at the end of
	/// InitializeImpl, and loadingComplete once a scene handle is held.
	/// </summary>
	public bool available { get; private set; }
	public bool readyToLoad { get; private set; }
	public bool loadingComplete { get; private set; }
	
	/// <summary>
	/// Zero until a handle exists; AnimatePercentage polls this until it reaches 1.
	/// </summary>
	public float progress { get { return sceneHandle == null ? 0 : sceneHandle.progress; } }

	#endregion

	#region Built-in Methods

	void Awake () {
		// Kept disabled so LateUpdate cannot run before the scene, exit camera and mesh vertices
		// exist; InitializeVariablesFromScene turns it back on.
		enabled = false;

		// plane contains the position of this target and faces the correct direction
		plane = new Plane(transform.forward, transform.position);

		// cache these variables for faster access
		portalTransform = portalGeometry.transform;
		portalRenderer = portalGeometry.renderer;

		Hide();
	}

	// Initialize all renderers and colliders in disabled mode
	void Hide () {
		#region Renderers
		// Each child's original enabled flag or volume is recorded before it is switched off, so
		// ShowImpl can restore exactly those states. portalRenderer is switched off first, so if
		// it is also among the children it is recorded as off, and only AnimateWarpInImpl shows
		// it.
		portalRenderer.enabled = false;
		foreach(Renderer renderer in GetComponentsInChildren<Renderer>()) {
			renderers.Add(renderer, renderer.enabled);
			renderer.enabled = false;
		}
		#endregion

		#region Colliders
		foreach(Collider collider in GetComponentsInChildren<Collider>()) {
			colliders.Add(collider, collider.enabled);
			collider.enabled = false;
		}
		#endregion

		#region Players
		foreach(AudioPlayer player in GetComponentsInChildren<AudioPlayer>()) {
			players.Add(player, player.playerVolume);
			player.SetVolume(0);
		}
		#endregion
	}
	#endregion

	#region General methods

	/// <summary>
	/// Hide fills these with Add, so Hide may run only once per instance: a second call would throw
	/// on the duplicate keys.
	/// </summary>
	Dictionary<Renderer, bool> renderers = new Dictionary<Renderer, bool>();
	Dictionary<Collider, bool> colliders = new Dictionary<Collider, bool>();
	Dictionary<AudioPlayer, float> players = new Dictionary<AudioPlayer, float>();

	
	/// <summary>
	/// Restores the states recorded by Hide, then grows the whole portal from a scale of 0.001 to
	/// its original localScale over 0.5 seconds, looping while the Timer evaluates true.
	/// </summary>
	IEnumerator ShowImpl () {
		Transform t = transform;
		Vector3 from = Vector3.one * 0.001f;
		Vector3 to = t.localScale;
		t.localScale = from;

		foreach(KeyValuePair<Renderer, bool> kvp in renderers) kvp.Key.enabled = kvp.Value;
		foreach(KeyValuePair<Collider, bool> kvp in colliders) kvp.Key.enabled = kvp.Value;
		foreach(KeyValuePair<AudioPlayer, float> kvp in players) kvp.Key.SetVolume(kvp.Value);

		Timer timer = new Timer(0.5f);
		while(timer) {
			t.localScale = Vector3.Lerp(from, to, timer.progress);
			yield return null;
		}

		// Sets the exact target, since the last frame's progress may stop short of 1.
		t.localScale = to;
	}

	public Coroutine Show () {
		return StartCoroutine("ShowImpl");
	}
	#endregion

	#region Loading Methods

	/// <summary>
	/// Used to initialize the Portal when its ready for showing in the level.
	/// 
	/// This loads no level, nor does it turn the player into a robot.
	/// </summary>
	public Coroutine Initialize () {
		return StartCoroutine("InitializeImpl");
	}

	IEnumerator InitializeImpl () {

		// Both loaders are looked up on the same object tagged "BundleLoader".
		robotLoader = Hierarchy.GetComponentWithTag<GameJaegerLoader>("BundleLoader");
		bundleLoader = Hierarchy.GetComponentWithTag<BundleLoader>("BundleLoader");

		if(loadingText != null) loadingText.GetComponent<LocalizedTextMesh>().key = "MISSION_LOADING";
		if(categoryText != null) categoryText.GetComponent<LocalizedTextMesh>().key = Missions.GetCategoryKey(type);
		// Runs alongside this coroutine, showing load progress in the percentage text.
		StartCoroutine("AnimatePercentage", percentage);

		portalTrigger = gameObject.GetComponentInChildren<SphereCollider>();

		// make sure arrows are turned off
		foreach(Renderer r in arrowRenderers) {
			// The arrows are also recorded as off, so ShowImpl does not reveal them; AnimateArrows
			// turns them on later.
			r.enabled = false;
			renderers[r] = false;
		}

		while(robotLoader.loading) yield return null;						// wait for our player to finish loading.

		// The collider starts solid. Only AnimateWarpInImpl makes it a trigger, and CheckTeleport
		// ignores the portal until then.
		portalTrigger.isTrigger = false;
		portalTrigger.enabled = true;
		// Recorded as on so a later ShowImpl does not switch it back off.
		colliders[portalTrigger] = true;
	
		readyToLoad = true;
	}
	#endregion

	void OnEnable () {
		// Subscriptions exist only while the component is enabled, so the receivers below fire
		// only then.
		GameEvents.onCameraLoaded.Subscribe(OnCameraLoaded);
		GameEvents.onPlayerEnteredScene.Subscribe(OnPlayerEnteredScene);
		GameEvents.onLoadedMission.Subscribe(OnLoadedMission);
	}
	void OnDisable () {
		GameEvents.onCameraLoaded.Unsubscribe(OnCameraLoaded);
		GameEvents.onPlayerEnteredScene.Unsubscribe(OnPlayerEnteredScene);
		GameEvents.onLoadedMission.Unsubscribe(OnLoadedMission);
	}

	#region Animation Methods

	public void Interrupt () { StartCoroutine("InterruptImpl"); }

	/// <summary>
	/// Interrupts this portal when the main scene has already started loading.
	/// </summary>
	IEnumerator InterruptImpl () {
		while(!loadingComplete) yield return null;

		// make sure that the mesh is hidden
		Color c = portalRenderer.material.color; c.a = 0;
		// Only the mesh's alpha is zeroed; its renderer stays enabled.
		portalRenderer.material.color = c;

		// The content is deactivated but kept, so a later Load takes the loadingComplete branch
		// and reactivates it.
		sceneHandle.sceneContent.SetActive(false);
	}
	public Coroutine Load () {
		// When a handle is already held, no coroutine starts and null is returned, so a caller
		// yielding on the result just waits one frame.
		if(loadingComplete) {
			sceneHandle.sceneContent.SetActive(true);
			AnimateWarpIn();

			if(mysticalSpace != null)
				GameEvents.OnInitializeMission(type);
			return null;
		}
			

		return StartCoroutine("LoadImpl");
	}
	#endregion


	void OnLoadedMission (BundleLoader.BundleHandle handle) {
		Debug.Log(realSceneName + " " + handle.sceneName + " " + handle.name);
		// Only the first handle is taken. LoadImpl sets loadingComplete before broadcasting, so
		// its own broadcast is ignored here.
		if(!loadingComplete) {
			_sceneHandle = handle;
			loadingComplete = true;
			InitializeVariablesFromScene();
		}
	}

	void InitializeVariablesFromScene () {
		// Needs a child tagged "PortalExit" in the scene content, carrying a PortalExit component
		// with a Camera beneath it.
		sceneHandle.sceneContent.SetActive(true);
		
		skydome = sceneHandle.sceneContent.GetComponentInChildren<Skydome>();

		available = true;
		Transform exit = Hierarchy.FindTagged(sceneHandle.sceneContent.transform, "PortalExit");
		exitCamera = exit.GetComponentInChildren<Camera>();
		targetExit = exit.GetComponentInChildren<PortalExit>();
		// This second lookup overrides the first, so the camera kept is the one under the
		// PortalExit component's object.
		exitCamera = targetExit.GetComponentInChildren<Camera>();

		SetRenderTexture();
		
		portalMesh = portalGeometry.sharedMesh;						// Mesh to transform
		// The vertices are copied once here and reused every frame by UpdateMesh.
		portalMeshVertices = portalMesh.vertices;
		
		enabled = true;

		// Registers for resolution updates; OnResolutionChanged rebuilds the render texture at the
		// current screen size.
		Master2D.SubscribeToResolutionUpdates(this);
	}

	#region Loader Implementation

	/// <summary>
	/// Loads the mission and enters it.
	/// </summary>
	IEnumerator LoadImpl () {
		// load the scene bundle
		yield return bundleLoader.LoadBundle(realSceneName, out _sceneHandle, true);
		
		// initialize local variables for easier access
		InitializeVariablesFromScene();

		// Mystical space...
		if(mysticalSpace != null) {
			GameEvents.OnInitializeMission(type);
		}

		loadingComplete = true;
		
		// then broadcast that we've loaded the mission
		GameEvents.OnLoadedMission(_sceneHandle);
	}

	void SetRenderTexture () {
		// The texture matches the current screen size and has a 32-bit depth buffer.
		exitCamera.targetTexture = new RenderTexture(Screen.width, Screen.height, 32, RenderTextureFormat.Default);

		// Cameras under the exit camera's children draw into the same texture. This loop does not
		// touch the exit camera itself.
		foreach(Transform t in exitCamera.transform) {
			Camera[] cameras = t.GetComponentsInChildren<Camera>();
			foreach(Camera c in cameras) {
				c.targetTexture = exitCamera.targetTexture;
			}
		}
	}
	void ClearRenderTexture () {
		// Called on pass-through: frees the texture, stops the exit camera and unbinds the child
		// cameras.
		Destroy(exitCamera.targetTexture);
		exitCamera.enabled = false;

		foreach(Transform t in exitCamera.transform) {
			Camera[] cameras = t.GetComponentsInChildren<Camera>();
			foreach(Camera c in cameras) {
				c.targetTexture = null;
			}
		}
	}

	void OnResolutionChanged () {
		SetRenderTexture();
	}
	#endregion


	/// <summary>
	/// Animates the percentage text.
	/// </summary>
	IEnumerator AnimatePercentage (TextMesh tm) {
		// Does nothing if no TextMesh was given.
		if(tm != null) {
			tm.renderer.material.color = Color.red;
			while(progress < 1.0f) {
				// The percentage is rounded, so progress 0.456 shows "46%".
				tm.text = Mathf.RoundToInt(progress * 100) + "%";
				yield return null;
			}

			tm.renderer.material.color = Color.white;
			tm.text = "100%";

			loadingText.GetComponent<LocalizedTextMesh>().key = "MISSION_LOADED";
			
			// Holds the finished text for one second before shrinking it.
			yield return new WaitForSeconds(1);

			Vector3 smallScale = new Vector3(0.001f, 0.001f, 0.001f);
			Vector3 fromTextScale = textTransform.localScale;
			Timer t = new Timer(0.25f);
			while(t) {
				// Cubic ease-in: halfway through, p is 0.125, so the shrink and fade speed up
				// toward the end.
				float p = t.progress * t.progress * t.progress;
				textTransform.localScale = Vector3.Lerp(fromTextScale, smallScale, p);
				
				// Every child TextMesh fades together to alpha 1 − p.
				foreach(TextMesh tm2 in GetComponentsInChildren<TextMesh>()) {
					Color c = tm2.renderer.material.color;
					c.a = 1 - p;
					tm2.renderer.material.color = c;
				}

				yield return null;
			}

			// Renderers are disabled once the text has fully faded.
			foreach(TextMesh tm2 in GetComponentsInChildren<TextMesh>()) {
				tm2.renderer.enabled = false;
			}
		}
	}
	public TextMesh percentage;
	public TextMesh loadingText;
	public TextMesh categoryText;
	public Transform textTransform;
	public List<Renderer> arrowRenderers;

	#region Portal Entrance Animations
	public Coroutine AnimateWarpIn () {
		return StartCoroutine("AnimateWarpInImpl");
	}
	IEnumerator AnimateWarpInImpl () {
		// Plays the done-loading sound at the portal's position.
		AudioPlayer.Blast(portalDoneLoading, transform.position);

		Vector3 tgtPortalScale = portalTransform.localScale;
		Color c = portalRenderer.material.color; c.a = 0;
		portalRenderer.material.color = c;

		portalRenderer.enabled = true;

		Timer t = new Timer(0.7f);
		while(t) {

			// p = progress^0.1 rises almost at once (0.5 gives about 0.93), so zoom and warp power
			// settle early while alpha follows progress linearly.
			float p = Mathf.Pow(t.progress, 0.1f);

			c = portalRenderer.material.color; c.a = t.progress;	// ease in
			portalRenderer.material.color = c;

			portalRenderer.material.SetFloat("_Zoom", Mathf.Lerp(twirlStartZoom, 0, p));
			// Warp power starts at ten times its resting value and eases down to it.
			portalRenderer.material.SetFloat("_WarpPower", Mathf.Lerp(warpPower * 10, warpPower, p));
			yield return null;
		}

		portalRenderer.material.SetFloat("_Zoom", 0);
		portalRenderer.material.SetFloat("_WarpPower", warpPower);

		portalTransform.localScale = tgtPortalScale;
		c = portalRenderer.material.color; c.a = 1;
		portalRenderer.material.color = c;

		// Turning the collider into a trigger is what lets CheckTeleport react.
		portalTrigger.isTrigger = true;



		// Animate the arrows now...
		StartCoroutine("AnimateArrows");
	}

	IEnumerator AnimateArrows () {
		// Arrows are enabled only after being made fully transparent.
		foreach(Renderer r in arrowRenderers) {
			Color c = r.material.color;
			c.a = 0; r.material.color = c;
			r.enabled = true;
		}

		// Loops forever; it ends only when the component's coroutines are stopped.
		while(true) {
			for(int i = 0; i < arrowRenderers.Count; i++) {
				// Each arrow's phase is offset by i / Count and advances 2 per second. PingPong
				// over length 2, minus 1, gives a target alpha sweeping between −1 and 1 every 2
				// seconds, so each arrow is transparent while its target is negative.
				float up = ((float)i / arrowRenderers.Count) * 1 + Time.time * 2;
				float uv = Mathf.PingPong(up, 2) - 1;

				Color c = arrowRenderers[i].material.color;
				// Alpha moves toward the target by a fraction Time.deltaTime * 10 each frame
				// instead of jumping.
				float uaa = Mathf.Lerp(c.a, uv, Time.deltaTime * 10);
				c.a = uaa;
				arrowRenderers[i].material.color = c;
			}

			yield return null;
		}
	}
	#endregion
	
	Skydome skydome;

	public AudioAsset portalDoneLoading;
	public AudioAsset portalPassed;

	Vector3[] portalMeshVertices;
	Plane plane;
	
	#region Message Receivers
	
	void OnCameraLoaded (CameraControl camctrl) {
		// LateUpdate does nothing until this player camera is set.
		targetCamera = camctrl.mainCamera;
	}
	
	void OnPlayerEnteredScene () {
		if(portalPassed != null) AudioPlayer.Blast(portalPassed);
		else Debug.LogWarning("AudioAsset 'portalPassed' not found in PortalEntrance! Ignoring for now.");
	}
	#endregion
		
	
	/**
	 * Update the size, position, and texture of the portal mesh.
	 * This mesh will mask the <exitCamera> view, in order to fit the portal.
	 * 
	 * Return:
	 * 	the screen-space bounds of the mesh.
	 */
	Bounds UpdateMesh (Vector3[] vertices, Transform t, Camera cam, out float distanceToCamera) {
		// This plane through the camera, facing its view direction, measures each vertex's depth
		// in front of the camera.
		Plane plane = new Plane(cam.transform.forward, cam.transform.position);
		
		distanceToCamera = float.PositiveInfinity;
		
		Bounds bounds = Math.GetEmptyBox();
		
		for(int i = 0; i < vertices.Length; i++) {
			
			Vector3 p = t.TransformPoint(vertices[i]);
			// Casting to Vector2 drops the screen depth.
			Vector2 p2 = cam.WorldToScreenPoint(p);
			
			// Keeps the smallest depth, but never below 0.2. Tracing depths 5, 0.1 and −3 gives 5,
			// then 0.2, then 0.2. With no vertices, PositiveInfinity is returned.
			distanceToCamera = Mathf.Max(Mathf.Min(distanceToCamera, plane.GetDistanceToPoint(p)), 0.2f);
			
			bounds.Encapsulate(p2);	// add z = 0
			
		}
		return bounds;
	}
	
	
	/**
	 * Move the camera _exit that looks out of my exit with the
	 * same relative position and orientation as _target from me.
	 */
	void PositionCamera (Camera exitCamera, Camera targetCamera) {
		// Compute the position of the other camera in my space
		Vector3 position = transform.InverseTransformPoint(targetCamera.transform.position);
		
		// Now rotate it so it is pointing the same was as _target
		Vector3 forward = transform.InverseTransformDirection(targetCamera.transform.forward);
		// The player camera's forward and up, in this entrance's local frame, give its orientation
		// relative to the portal.
		Vector3 up = transform.InverseTransformDirection(targetCamera.transform.up);
		
		// The pose is set local to the exit camera's parent, so that parent stands in for this
		// entrance on the exit side. The parameters shadow the fields of the same names.
		exitCamera.transform.localPosition = position;
		exitCamera.transform.localRotation = Quaternion.LookRotation(forward, up);
	}
	

	void SetCameraProjection (Camera exitCam, Bounds screenBounds, Camera targetCam, float distanceToCamera) {
		// Only the near clip distance is applied; the bounds and target camera are not read. Exit
		// content nearer than the portal's closest vertex is clipped.
		exitCam.nearClipPlane = distanceToCamera;
	}

	bool CheckTeleport () {
		// The Awake plane faces along this entrance's forward axis, so only a camera on its front
		// side counts. visible, a present trigger and isTrigger must also hold.
		if(visible && portalTrigger != null && portalTrigger.isTrigger && plane.GetDistanceToPoint(targetCamera.transform.position) > 0) {	// restrict to when we are passing through the portal
			
			Vector3 playerPositionInPortalSpace = portalTrigger.transform.InverseTransformPoint(targetCamera.transform.position);
			
			// The test runs in the trigger's local space, so center and radius are compared
			// without the transform's scale.
			if((playerPositionInPortalSpace - portalTrigger.center).sqrMagnitude < portalTrigger.radius * portalTrigger.radius) {
				// Cleared first so the pass-through fires only once.
				visible = false;

				RaycastHit surface;
				// Needs ground below the player camera; with no hit, it throws.
				if(!Physics.Raycast(targetCamera.transform.position, -Vector3.up, out surface)) {
					throw new System.Exception("Cannot find surface to spawn robot: Game Over");
				}
				
				// With mysticalSpace set, the player enters the loaded scene; without it, the exit
				// event is raised instead.
				if(mysticalSpace != null) {
					ClearRenderTexture();
					GameEvents.OnPlayerEnteredScene(robotLoader.handle, sceneHandle);
					mysticalSpace.SetActive(false);
					LevelReloader.currentScene = sceneHandle;
				} else {
					GameEvents.OnPlayerExitScene(robotLoader.handle, sceneHandle);
				}
			}
		}
		// False after a pass-through, which stops LateUpdate.
		return visible;
	}
	
	float twirlStartZoom = 1.153846f;
	float warpPower = 0.1769231f;

	void SetMaterial (Material m) {
		m.mainTexture = exitCamera.targetTexture;
		
		float dist = (targetCamera.transform.position - portalRenderer.transform.position).magnitude;

		// The distance is normalized over 70 to 500: dist 285 gives (285 − 70) / 430 = 0.5, so
		// _Scale = Lerp(2, 0.5, 0.5) = 1.25. Mathf.Lerp clamps, so distances under 70 use near
		// values and over 500 far values. _Rate stays constant since both rates are equal.
		float tinyDist = (dist - nearDist) / (farDist - nearDist);
		m.SetFloat("_Rate", Mathf.Lerp(nearRate, farRate, tinyDist));
		m.SetFloat("_Scale", Mathf.Lerp(nearScale, farScale, tinyDist));
	}

	const float farWarp = 0.01730769f;
	const float farRate = 0.03269231f;
	const float farScale = 0.5f;

	const float nearWarp = 0.005f;
	const float nearRate = 0.03269231f;
	const float nearScale = 2;
	
	const float farDist = 500;
	const float nearDist = 70;
	
	void LateUpdate () {
		// CheckTeleport runs before the visibility test, so a pass-through is caught even when the
		// portal is off-screen.
		if(targetCamera == null || !CheckTeleport() || !portalRenderer.isVisible) {
			return;
		}
		
		float distanceToCamera;
		
		screenBounds = UpdateMesh(portalMeshVertices, portalTransform, targetCamera, out distanceToCamera);
		SetMaterial(portalRenderer.material);
		
		PositionCamera(exitCamera, targetCamera);
		
		SetCameraProjection(exitCamera, screenBounds, targetCamera, distanceToCamera);
		
		//Render the corrected texture
		if(skydome != null) skydome.ManualUpdate();
		// Renders into the texture SetMaterial put on the portal, after the Skydome update.
		exitCamera.Render();
	}

	void OnDrawGizmos () {
		// Draw the screen bounds
		if(!Application.isPlaying || exitCamera == null) return;

		Transform t = exitCamera.transform;
		
		// this.t is the field; the local t is the exit camera's Transform. The four rays are
		// scaled by 100, the four edges are not.
		Gizmos.DrawLine(t.position, t.position + (t.right * l + t.up * this.t + t.forward * n) * 100);
		Gizmos.DrawLine(t.position, t.position + (t.right * r + t.up * this.t + t.forward * n) * 100);
		Gizmos.DrawLine(t.position, t.position + (t.right * r + t.up * b + t.forward * n) * 100);
		Gizmos.DrawLine(t.position, t.position + (t.right * l + t.up * b + t.forward * n) * 100);
		Gizmos.DrawLine(t.position + t.right * l + t.up * b + t.forward * n, t.position + t.right * l + t.up * this.t + t.forward * n);
		Gizmos.DrawLine(t.position + t.right * l + t.up * this.t + t.forward * n, t.position + t.right * r + t.up * this.t + t.forward * n);
		Gizmos.DrawLine(t.position + t.right * r + t.up * this.t + t.forward * n, t.position + t.right * r + t.up * b + t.forward * n);
		Gizmos.DrawLine(t.position + t.right * r + t.up * b + t.forward * n, t.position + t.right * l + t.up * b + t.forward * n);
	}

}
