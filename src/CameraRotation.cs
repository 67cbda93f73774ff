/*
 * Yaws the object around the reference's up axis while the left mouse button is held, provided the
 * press began outside the customizer toolset rectangle. The GUI toggle event switches that
 * rectangle check off and on.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{	
	public Transform reference;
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

	private const float ROTATION_SPEED_X = -5.0f;
	/// <summary>
	/// With this speed at zero, the pitch rotation is the identity, so only horizontal mouse motion
	/// turns the object.
	/// </summary>
	private const float ROTATION_SPEED_Y = 0.0f;
	
	private bool rotating = false;
	
	private CustomizerEvents events;
	
	private void Start()
	{
		events = Hierarchy.GetComponentWithTag<CustomizerEvents>();
		events.toggleGUI.Subscribe(OnToggleGUI);
	}

	private bool checkToolset = true;
	
	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
			if (!checkToolset || (checkToolset && !Master2D.Rectangle("CUSTOMIZER_TOOLSET").Contains(TextUtils.guiMousePos)))
				rotating = true;
		}

		if (Input.GetMouseButtonUp(0))
		{
			rotating = false;
		}

		if (rotating)
		{
			Vector3 input = new Vector3(-Input.GetAxisRaw("Mouse X"), Input.GetAxisRaw("Mouse Y"), 0.0f);
			
			// Pitch
			Quaternion desiredRotationX = Quaternion.AngleAxis(input.y * ROTATION_SPEED_Y, trans.right);
			// Yaw
			Quaternion desiredRotationY = Quaternion.AngleAxis(input.x * ROTATION_SPEED_X, reference.up);
			// Both rotations are pre-multiplied, so they act about world-space axes rather than
			// the object's own frame.
			trans.rotation = desiredRotationY * desiredRotationX * trans.rotation;
			
			// Flatten the z axis - we don't want to roll, just pitch.
			var tempEuler = trans.rotation.eulerAngles;
			tempEuler.z = 0.0f;
			trans.rotation = Quaternion.Euler(tempEuler);
		}
	}

	private void OnToggleGUI()
	{
		checkToolset = !checkToolset;
	}
}
