/*
 * Plays the particle system once, on the first frame this object is at or below the given height.
 */
using UnityEngine;

public class PlayEffectWhenHeightLessThan : MonoBehaviour {
	
	public float height;
	
	public ParticleSystem sys;
	
	bool triggered = false;
	
	Transform trans;
	
	void Start()
	{
		trans = transform;
	}
	
	void Update() 
	{
		if(trans.position.y > height) return;
		
		if(!triggered)
		{
			sys.Play();
			triggered = true;
		}
	}
}
