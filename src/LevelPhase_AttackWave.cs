/*
 * MonoBehaviour with empty Start and Update; attaching it adds no behaviour.
 */
using UnityEngine;

public class LevelPhase_AttackWave : MonoBehaviour 
{	
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
