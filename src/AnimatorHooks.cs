/*
 * Re-broadcasts Unity's OnAnimatorMove callback through the public onAnimatorMove event.
 */
using UnityEngine;

public class AnimatorHooks : MonoBehaviour {

	public readonly EventInfo onAnimatorMove = new EventInfo ();

	protected void OnAnimatorMove(){
		onAnimatorMove.Invoke ();
	}
}
