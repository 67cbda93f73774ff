/*
 * Pans the camera in its local XY plane within a fixed box, scaled by the zoom level. The offset
 * field holds a 0–1 position on each axis. Axis input moves it. Selecting a body part while zoom
 * is at or below zero aims it at that part's bone. Deactivation or disallowed zoom resets it to
 * the centre.
 */
using UnityEngine;
using System.Linq;

public class CameraPan : MonoBehaviour
{
	public const float LEFT_ZOOM = -12.0f;
	public const float RIGHT_ZOOM = 12.0f;
	public const float TOP_ZOOM = 10.0f;
	public const float BOTTOM_ZOOM = -37.0f;
	public const float X_PAN_SPEED = 2.0f;
	public const float Y_PAN_SPEED = 1.0f;
	
	private Transform _trans;
	private Transform trans
	{
		get
		{
			if (_trans == null)
				_trans = transform;
			return _trans;
		}
	}
	
	public CustomizerRobotInterface robotInterface;
	public CustomizerEvents events;
	public CameraZoom zoom;
	
	private bool _active = true;
	public bool active
	{
		get { return _active; }
		set
		{
			if (!value && _active)
				OnDeactivate();
			_active = value;
		}
	}
	
	private Vector2 input
	{
		get
		{
			return active ? new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")) : Vector2.zero;
		}
	}
	
	private Vector2 offset = new Vector2(0.5f, 0.5f);
	
	private void Start()
	{
		events.bodyPartSelected.Subscribe(pt =>
		{
			if (zoom.zoom <= 0.0f)
			{
				// First throws if no BoneConnectionLookup under the robot has a bone for the
				// selected part.
				var bpt = robotInterface.handle.gameObject.GetComponentsInChildren<BoneConnectionLookup>().Where(bcl => bcl.bones.ContainsKey(pt)).First();
				var targetPos = bpt.bones[pt].position;
				var targetLocalPos = trans.InverseTransformPoint(targetPos);
				
				// A bone at local x 0 gives leftRightFrac 0.5, because 0 lies midway between -12
				// and 12.
				var leftRightFrac = Mathf.InverseLerp(LEFT_ZOOM, RIGHT_ZOOM, targetLocalPos.x);
				var upDownFrac = Mathf.InverseLerp(BOTTOM_ZOOM, TOP_ZOOM, targetLocalPos.y);
				
				offset = new Vector2(leftRightFrac, upDownFrac);
			}
		});
	}
	
	private void OnDeactivate()
	{
		offset = new Vector2(0.5f, 0.5f);
	}
	
	private void Update ()
	{
		offset += new Vector2(input.x * X_PAN_SPEED, input.y * Y_PAN_SPEED) * Time.deltaTime;
		offset = zoom.allowZoom ? new Vector2(Mathf.Clamp01(offset.x), Mathf.Clamp01(offset.y)) : new Vector2(0.5f, 0.5f);
		// Multiplying by zoom.zoom pulls the pan range toward the origin. At zoom 0 the camera
		// sits at the origin whatever the offset.
		trans.localPosition = new Vector3(Mathf.Lerp(LEFT_ZOOM, RIGHT_ZOOM, offset.x) * zoom.zoom, Mathf.Lerp(BOTTOM_ZOOM, TOP_ZOOM, offset.y) * zoom.zoom, 0.0f);
	}
}
