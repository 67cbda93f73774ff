/*
 * Level phase that adds no behavior: activation does nothing and every other hook only calls the
 * base class.
 */
using UnityEngine;

public class GamePhase : LevelPhase 
{
	public override void OnActivate ()
	{
	
	}

	public override void OnCompleted()
	{
		base.OnCompleted();		
	}
	
	public override void OnDeactivate ()
	{			
		base.OnDeactivate();	
	}
	
	public override void OnFailure ()
	{
		base.OnFailure();
	}
	
	public override void Initialize ()
	{
		base.Initialize();
	}
}
