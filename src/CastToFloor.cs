/*
 * At start, snaps the object down onto the first floor-layer surface within 1000 units below it.
 */
using UnityEngine;

public class CastToFloor : MonoBehaviour
{
    public LayerMask floorLayers;

    void Start()
    {
        RaycastHit hitInfo;
		if( Physics.Raycast( transform.position, -Vector3.up, out hitInfo, 1000, floorLayers ) )
		{
			transform.position = hitInfo.point;
		}
    }
}
