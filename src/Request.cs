using UnityEngine;
using System;
using System.Collections;


using Method = System.Collections.IEnumerator;

public abstract class Request<T>
{
	protected Request() {
	}

	#region Events
	public event Action<Request<T>> onCancelled;
	public event Action<Request<T>> onComplete;
	#endregion

	/// Response parsed.
	/// REMARK: child class should provide a reference to raw response.
	public T result {
		get;
		protected set;
	}

	public RequestState state {
		get;
		private set;
	}
	
	public Coroutine Start() {
		return Coroutines.Run(this.Handle());
	}
	
	private Method Handle() {
		// Starting again while pending or paused does nothing. After DONE or CANCELLED, DoHandle
		// runs anew.
		if (state == RequestState.PENDING || state == RequestState.PAUSED) {
			yield break;
		}
		
		state = RequestState.PENDING;
		Method process = DoHandle();
		// Cancel is checked before each step, so DoHandle stops at its next yield.
		while (state != RequestState.CANCELLED && process.MoveNext()) {
			yield return process.Current;
			while (state == RequestState.PAUSED) {
				yield return null;
			}
		}
		
		// onComplete never fires for a cancelled request.
		if (state != RequestState.CANCELLED) {
			state = RequestState.DONE;
			if (onComplete != null) {
				onComplete(this);
			}
		}
	}
	
	protected abstract Method DoHandle();

	#region State modifiers
	public void Pause() {
		if (state == RequestState.PENDING) {
			state = RequestState.PAUSED;
		}
	}
	
	public void Unpause() {
		if (state == RequestState.PAUSED) {
			state = RequestState.PENDING;
		}
	}
	
	public void Cancel() {
		// Applies from any state, even DONE, and raises onCancelled on every call.
		state = RequestState.CANCELLED;
		if (onCancelled != null) {
			onCancelled(this);
		}
	}
	#endregion
}
