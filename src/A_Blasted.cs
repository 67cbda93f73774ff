/*
 * Plays a hit animation from its start when blasting begins, ignoring repeat starts until stopped,
 * then fades that animation's weight to zero over 0.2 seconds.
 */
using UnityEngine;

/// <summary>
/// A_ Blasted.
/// 
/// </summary>
public class A_Blasted : MonoBehaviour {
	
	public string blastAnim = "gethit_akm";
	public Animation animator;

	bool beingBlasted = false;
	
	public void StartBlasted(){
		// Repeat starts are ignored so the clip is not rewound mid-play.
		if(beingBlasted) return;
		beingBlasted = true;
		if(!string.IsNullOrEmpty(blastAnim)){
			animator.Rewind(blastAnim);
			animator.CrossFade(blastAnim);
		}
	}

	public void StopBlasted(){
		beingBlasted = false;
		if(!string.IsNullOrEmpty(blastAnim)){
			animator.Blend(blastAnim, 0f, 0.2f);
		}
	}
}
