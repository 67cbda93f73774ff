/*
 * Attaches a Curve, such as a Bezier, to a scene object.
 */
using UnityEngine;

public class CurveObject : MonoBehaviour
{
	public Curve curve;
}
