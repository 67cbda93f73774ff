/*
 * Loads the player's robot from the selected design, parks it far below the scene, and places it
 * on the floor when the camera is released. Start and Load both get a handle through the
 * RobotLoader base, instantiate the design, raise GameEvents.OnRobotLoaded and move the renderers
 * to rendererLayer, with loading true throughout. OnCameraReleased then raycasts down from the
 * spawn point onto floorLayer and moves the robot to the hit point. It then adds the robot to the
 * flock and sets ready.
 */
using System.Collections;
using UnityEngine;

public class GameJaegerLoader : RobotLoader
{
    /// <summary>
    /// Static, so the chosen design persists across scene loads. Awake fills it from json only when
    /// nothing is selected.
    /// </summary>
    public static Hashtable selectedDesign;
    public TextAsset json;
    RobotHandle _handle;

    public LayerMask floorLayer;
    public string rendererLayer = "Default";

    public bool ready
    {
        get;
        private set;
    }

    public bool loading
    {
        get;
        private set;
    }

    public RobotHandle handle
    {
        get{ return _handle;}
    }

    public float progress
    {
        get
        {
            return this.handle.progress;
        }
    }

    FlockCreator flock
    {
        // Found on first use by the Managers tag, then cached.
        get{ return _flock ?? (_flock = Hierarchy.GetComponentWithTag<FlockCreator>("Managers")); }
    }

    FlockCreator _flock;

    void Awake()
    {
        loading = true;
        ready = false;
        if (selectedDesign == null)
        {
            selectedDesign = (Hashtable)JSON.JsonDecode(json.text);
        }
    }

    protected IEnumerator Start()
    {
        yield return LoadRobot(out _handle);

        // Placed at y = -9999 so it stays out of view until OnCameraReleased moves it.
        yield return handle.Instantiate(selectedDesign, Vector3.up * -9999f, Quaternion.identity, true);

        GameEvents.OnRobotLoaded(handle);

        this.SetLayer(rendererLayer);

        // Waits one frame before clearing loading.
        yield return null;

        loading = false;
    }

    public Coroutine Load(Hashtable design)
    {
        return StartCoroutine(LoadImpl(design));
    }

    public IEnumerator LoadImpl(Hashtable design)
    {
        loading = true;
        selectedDesign = design;
        // The previous robot object is destroyed before the next one loads into _handle.
        Destroy(handle.gameObject);

        yield return LoadRobot(out _handle);

        yield return handle.Instantiate(design, Vector3.up * -9999f, Quaternion.identity, true);

        GameEvents.OnRobotLoaded(handle);

        this.SetLayer(rendererLayer);

        yield return null;

        loading = false;
    }


    void OnEnable()
    {
        GameEvents.onCameraReleased.Subscribe(OnCameraReleased);
    }

    void OnDisable()
    {
        GameEvents.onCameraReleased.Unsubscribe(OnCameraReleased);
    }

    private void SetLayer(string layerName)
    {
        int layer = LayerMask.NameToLayer(layerName);
        Renderer[] rends = handle.boneConnections.transform.GetComponentsInChildren<Renderer>();
        foreach (Renderer rend in rends)
        {
            // Particle renderers keep their own layer.
            if (rend is ParticleSystemRenderer)
            {
                continue;
            }

            rend.gameObject.layer = layer;
        }
    }

    public void OnCameraReleased(CameraControl camControl)
    {
        PortalExit exit = Hierarchy.GetComponentWithTag<PortalExit>("PortalExit");
        Transform tr = Hierarchy.GetComponentInParents<SpawnPosition>(exit.transform).transform;

        // Outside standalone missions, the ray starts at the camera's position rather than at the
        // portal's spawn point.
        if (!LevelInfo.isStandaloneMission)
        {
            tr.position = camControl.mainCamera.transform.position;
        }

        RaycastHit hit;
        // Casts up to 1000 units straight down and hits only floorLayer.
        if (!Physics.Raycast(tr.position, -Vector3.up, out hit, 1000f, this.floorLayer))
        {
            throw new System.Exception("Cannot find surface to spawn robot: Game Over");
        }

        tr.position = hit.point;
        tr.forward = Math.FlattenY(camControl.mainCamera.transform.forward);
        this.ready = true;

        Transform target = this.handle.boneConnections.transform;
        target.position = tr.position;
        target.rotation = tr.rotation;

        IFlockMember flockMember = target.GetComponent(typeof(IFlockMember)) as IFlockMember;
        this.flock.AddToFlock(flockMember);

        // Any component under the robot with an OnLoaded method receives it; objects without one
        // are skipped without error.
        this.handle.gameObject.BroadcastMessage("OnLoaded", SendMessageOptions.DontRequireReceiver);

        GameEvents.OnPlayerPositioned(this.handle.gameObject);

    }

    void OnGUI()
    {
        if (!Application.isEditor)
        {
            return;
        }

        // The debug labels appear only in the editor, and only while progress is below 1.
        if (this.handle.progress >= 1f)
        {
            return;
        }

        GUI.depth = -9999999;
        GUI.Label(new Rect(0f, 0f, 100f, 20f), Time.realtimeSinceStartup.ToString("F3"));
        GUI.Label(new Rect(0f, 24f, 100f, 20f), (this.handle.progress * 100f).ToString("F3"));
    }
}
