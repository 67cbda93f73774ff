/*
 * Each frame points trans along world forward, rolled to follow the reference's up.
 */
using UnityEngine;

public class SetRotationToDefault : MonoBehaviour 
{	
	public Transform trans;
	public Transform upReferenceTrans;
	
	void Update() 
	{
		trans.rotation = Quaternion.LookRotation(Vector3.forward, upReferenceTrans.up);
	}
}
