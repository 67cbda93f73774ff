using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// Phases run in a graph: completion unlocks and deactivates others, failure unlocks its own list.
/// </summary>
public delegate void PhaseComplete();

/// <summary>
/// Base class so we can make different types of sequential phases in the levels.
/// </summary>
public abstract class LevelPhase : MonoBehaviour
{
	/// <summary>
	/// Public so a phase can start running from the inspector; OnStart then activates it.
	/// </summary>
	public bool _running = false;
	
	private bool _completed = false, _failed = false;
	public List<LevelPhase> unlocks;
	public List<LevelPhase> deactivates;
	public List<LevelPhase> unlockOnFailure;

	private CutsceneManager _cutsceneManager;

	/** currently running? */
	public bool running
	{
		get
		{
			return _running;
		}
		private set
		{
			// Activation and deactivation hooks run only on a real change.
			if (_running != value)
			{
				_running = value;
				UpdateRunning();
			}
		}
	}
	
	/** succesfully ran? */
	public bool completed 
	{ 
		get 
		{ 
			return _completed; 
		} 
		set 
		{ 
			// Setting true runs completion once; setting it true again does nothing until it is
			// cleared.
			if (_completed != value)
			{
				_completed = value;
				
				if (_completed)
					Complete();
			}
		} 
	}
	
	/** unsuccesfully ran? */
	public bool failed 
	{ 
		get 
		{ 
			return _failed; 
		} 
		set 
		{ 
			if (_failed != value)
			{
				_failed = value;
				
				if (_failed)
					Fail();
			}
		} 
	}

	public List<TriggeredEvent> eventsOnStart;
	public List<TriggeredEvent> eventsOnComplete;
	
	public EventInfo onPhaseCompleted = new EventInfo();
	public EventInfo onPhaseActivated = new EventInfo();

	protected CutsceneManager cutsceneManager
	{
		get
		{
			if (_cutsceneManager == null)
				_cutsceneManager = Hierarchy.GetComponentWithTag<CutsceneManager>();
			
			return _cutsceneManager;
		}
	}

	private void UpdateRunning()
	{
		if (_running)
		{
			// Clearing both flags first lets a phase that ran before complete or fail again.
			completed = false;
			failed = false;
			onPhaseActivated.Invoke();
			OnActivate();
		}
		else
		{
			OnDeactivate();
		}
	}
	
	public void ActivatePhase(MonoBehaviour activator)
	{
		running = true;

		foreach (TriggeredEvent e in eventsOnStart)
		{
			e.Trigger();
		}
	}
	
	private void Complete()
	{
		// Stops running before unlocking, so unlocked phases see this one finished.
		running = false;
		onPhaseCompleted.Invoke();
		this.OnCompleted();
		
		//turn on any phases that are unlocked
		foreach (LevelPhase phase in unlocks)
		{
			phase.ActivatePhase(this);
		}
		
		//turn off any phases that are deactivated
		foreach (LevelPhase phase in deactivates)
		{
			phase.running = false;
		}

		foreach (TriggeredEvent e in eventsOnComplete)
		{
			e.Trigger();
		}
	}
	
	private void Fail()
	{
		running = false;
		OnFailure();
		
		//turn on any phases that are unlocked
		foreach (LevelPhase phase in unlockOnFailure)
		{
			// Unlike unlocks, these are set running directly and skip their start events.
			phase.running = true;
		}
	}
	
	//delay our normal startup so that if sub-objects are waiting for startup they activate correctly
	void Start()
	{
		StartCoroutine("OnStart");
	}
	
	private IEnumerator OnStart()
	{
		Initialize();
		yield return null;
		
		//run first time script if we are supposed to
		if (_running)
		{
			// Here the hooks are called directly since running was set without the property.
			completed = false;
			failed = false;
			OnActivate();
		}
		
		//how did it finish?
		if (_completed)
		{
			Complete();
		}
	}
	
	public void Reset()
	{
		completed = false;
		failed = false;
		// Set on the field so OnDeactivate is not called.
		_running = false;
		OnReset();
		StartCoroutine("OnStart");
	}
	
	/// <summary>
	/// Called before first update
	/// </summary>
	public virtual void Initialize()
	{
	}
	
	/// <summary>
	/// Called when the phase starts.
	/// </summary>
	public virtual void OnActivate()
	{
	}
	
	/// <summary>
	/// Called when the phase is cleaned up.
	/// </summary>
	public virtual void OnDeactivate()
	{
	}
	
	/// <summary>
	/// Called when the phase finishes.
	/// </summary>
	public virtual void OnCompleted()
	{		
	}

	/// <summary>
	/// Called when the phase fails.
	/// </summary>
	public virtual void OnFailure()
	{		
	}
	
	/// <summary>
	/// Called before the object is reset for a replay
	/// 
	/// Use this when you need to reset a component to its original value (filled with health again,etc.)
	/// </summary>
	public virtual void OnReset()
	{
	}
}
