/*
 * Pins the sky dome's height and rotation to their Awake values while letting it move freely in x
 * and z. ManualUpdate applies the same correction outside the LateUpdate cycle.
 */
using UnityEngine;

public class Skydome : MonoBehaviour 
{
	private Vector3 startPos;
	private Quaternion startRot;
	
	private Transform _trans;
	private Transform trans
	{
		get 
		{
			if(_trans == null)
			{
				_trans = transform;
			}
			
			return _trans;
		}
	}
	
	void Awake()
	{
		startPos = trans.position;
		startRot = trans.rotation;
	}
	
	void LateUpdate()
	{
		Vector3 n = trans.position;
		n.y = startPos.y;
		trans.position =n  ; 
		
		trans.rotation = startRot;
	}
	
	public void ManualUpdate()
	{
		LateUpdate();
	}
}
