/*
 * Starts the fire particle systems and crossfades to a burn animation when burning begins,
 * ignoring repeat starts; stopping halts the particles and fades the animation out over 0.2
 * seconds.
 */
using UnityEngine;
using SLinq;

/// <summary>
/// A_ Burn.
/// 
/// </summary>
public class A_Burn : MonoBehaviour {
	
	public string burnAnim = "gethit_incineration";
	public Animation animator;
	public HealthStatus health;
	public ParticleSystem[] particles;

	bool burning = false;
	const float DAMAGE_INTERVAL = 0.1f;
	const float DAMAGE_AMOUNT = 2.0f;

	public void StartBurning(){
		if(burning) return;
		burning = true;
		particles.Foreach (ps => ps.Play());
		if(!string.IsNullOrEmpty(burnAnim)){
			animator.CrossFade(burnAnim);
		}
	}

	public void StopBurning(){
		burning = false;
		particles.Foreach (ps => ps.Stop());
		if(!string.IsNullOrEmpty(burnAnim)){
			animator.Blend(burnAnim, 0f, 0.2f);
		}
	}
}
