/*
 * Base camera script whose start launches a timer that calls StopMoving after duration seconds,
 * marking the shot complete. Assigning a target copies its current position into targetPosition.
 * Shot start and finish are announced by ShotStarted and ShotFinished messages sent up the
 * hierarchy, and WaitForComplete lets a coroutine yield until completion.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Targeted camera script.
/// 
/// Camera script with a target.
/// Holds behaviour information about how to handle the target.
/// </summary>
public abstract class TargetedCameraScript : CameraScript {
	
	public bool followTarget = true;
	public float duration = 2.0f;
	
	private Transform _target;
	private Vector3 _targetPosition = Vector3.zero;
	protected bool completed = false;

	public Transform target {
		get {
			return this._target;
		}
		set{
			this._target = value;
			// A null target leaves the last targetPosition unchanged.
			if(_target){
				this.targetPosition = _target.position;
			}
		}
	}

	public Vector3 targetPosition {
		get {
			return this._targetPosition;
		}
		set {
			this._targetPosition = value;
		}
	}

	public Coroutine WaitForComplete(){
		return StartCoroutine(WaitForFinished());
	}

	IEnumerator WaitForFinished(){
		while(!completed)
			yield return null;
	}
	
	public override void OnStartMoving(){
		// Restarting the timer gives a repeated start the full duration again.
		this.StopCoroutine("WaitAndFinish");
		this.StartCoroutine("WaitAndFinish");
		completed = false;
		SendMessageUpwards("ShotStarted", this, SendMessageOptions.DontRequireReceiver);
	}

	IEnumerator WaitAndFinish(){
		yield return new WaitForSeconds(duration);
		StopMoving();
	}
	
	public override void OnStopMoving(){
		// Override to add behaviour
		completed = true;
		SendMessageUpwards("ShotFinished", this, SendMessageOptions.DontRequireReceiver);
	}
}
