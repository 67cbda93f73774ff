/*
 * Debug keys: H plays every listed effect, and J tapers them over one second and then stops them.
 */
using UnityEngine;
using System.Collections;

public class StartEffecOnButtonPress : MonoBehaviour {
	
	public ParticleSystem[] effects;
	
	void Start() {
	}
	
	void Update() {
		if(Input.GetKeyDown(KeyCode.H))
		{
			for(int i = 0; i < effects.Length; i ++)
			{
				effects[i].Play();
			}
		}
		
		if(Input.GetKeyDown(KeyCode.J))
		{
			StartCoroutine(StopSpray());
		}
	}
	
	IEnumerator StopSpray()
	{
		Timer t = new Timer(1);
		while(t)
		{
			for(int i = 0; i < effects.Length; i ++)
			{
				// Lifetime, size, emission and speed drop linearly, e.g. speed at halfway is 70.
				// Each J press starts another taper.
				effects[i].startLifetime = Mathf.Lerp(1f, 0.5f, t.progress);
				effects[i].startSize = Mathf.Lerp(15, 5, t.progress);
				effects[i].emissionRate = Mathf.Lerp(50, 5, t.progress);
				effects[i].startSpeed = Mathf.Lerp(120, 20, t.progress);
			}
			yield return null;
		}
		
		for(int i = 0; i < effects.Length; i ++)
		{
			effects[i].Stop();
		}
	}
}
