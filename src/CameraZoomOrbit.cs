/*
 * Orbits the camera around a target at a damped distance. Init runs on every enable: it places the
 * camera at initPos with identity rotation and takes the starting distance from there to the
 * target. A left-click inside the model-view rectangle starts mouse orbiting until the button is
 * released; otherwise the horizontal and vertical axes drive the orbit. The mouse wheel changes
 * the desired distance. Position is then rebuilt from the smoothed rotation and distance.
 */
using UnityEngine;

public class CameraZoomOrbit : MonoBehaviour
{
	public Transform target;
	public Vector3 targetOffset;

	public Vector3 initPos = new Vector3(0, 0, -120);
	public float distance = 5.0f;
	public float maxDistance = 15f;
	public float minDistance = 1.5f;
	public float xSpeed = 80.0f;
	public float ySpeed = 80.0f;
	public int xMinLimit = -40;
	public int xMaxLimit = 40;
	public int yMinLimit = -30;
	public int yMaxLimit = 30;
	public int zoomRate = 30;
	public float panSpeed = 0.2f;
	public float zoomDampening = 3.0f;
	private float xDeg =  0.0f;
	private float yDeg =  0.0f;

	private float currentDistance;
	private float desiredDistance;
	private Quaternion currentRotation;
	private Quaternion desiredRotation;
	private Quaternion rotation;
	private Vector3 position;
	private bool orbiting;
	
	private void OnEnable ()
	{
		Init();
	}

	public void Init()
	{
		if (!target)
			Debug.Log("Camera target not found");

		transform.position = initPos;
		transform.rotation = Quaternion.identity;

		distance = Vector3.Distance(transform.position, target.position);
		currentDistance = distance;
		desiredDistance = distance;
		position = transform.position;
		rotation = transform.rotation;
		currentRotation = transform.rotation;
		desiredRotation = transform.rotation;

		xDeg = Vector3.Angle(Vector3.right, transform.right);
		yDeg = Vector3.Angle(Vector3.up, transform.up);
	}

	/*
	 * Camera logic on LateUpdate to only update after all character movement logic has been handled. 
	 */
	private void LateUpdate()
	{
		if (Input.GetMouseButtonDown(0))
		{
			var toolsetArea = Master2D.Rectangle("CUSTOMIZER_MODELVIEW");
			// Input.mousePosition has its origin at the bottom left, so y is flipped before
			// testing the rectangle.
			if (toolsetArea.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y)))
			{
				orbiting = true;
			}
		}

		if (orbiting)
		{
			OrbitCamera(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
		}
		else
		{
			OrbitCamera(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		}

		if (Input.GetMouseButtonUp(0))
		{
			orbiting = false;
		}
		
		// Scaling by the current distance makes zoom proportional, so the wheel moves the camera
		// further when it is far away.
		desiredDistance -= Input.GetAxis("Mouse ScrollWheel") * Time.deltaTime * zoomRate * Mathf.Abs(desiredDistance);
		desiredDistance = Mathf.Clamp(desiredDistance, minDistance, maxDistance);
		// Each frame closes a fraction of the remaining gap. At 60 fps with dampening 3, that is
		// about 5%.
		currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Time.deltaTime * zoomDampening);

		
		position = target.position - (rotation*Vector3.forward * currentDistance + targetOffset);

		transform.position = position;
	}

	private void OrbitCamera(float xAxis, float yAxis)
	{
		// With xSpeed 80, an axis value of 1 adds 1.6 degrees per frame before clamping.
		xDeg += xAxis * xSpeed * 0.02f;
		yDeg -= yAxis * ySpeed * 0.02f;

		xDeg = ClampAngle(xDeg, xMinLimit, xMaxLimit);
		yDeg = ClampAngle(yDeg, yMinLimit, yMaxLimit);

		desiredRotation = Quaternion.Euler(yDeg, xDeg, 0.0f);
		// Blending starts from the transform's actual rotation, so the view trails desiredRotation
		// and eases toward it.
		currentRotation = transform.rotation;

		rotation = Quaternion.Lerp(currentRotation, desiredRotation, Time.deltaTime * zoomDampening);
		transform.rotation = rotation;
	}

	private static float ClampAngle(float angle, float min, float max)
	{
		// An angle of 370 becomes 10 before it is clamped to the limits.
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}
}
