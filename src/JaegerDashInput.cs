/*
 * Turns a double tap on the horizontal axis into a dash. The first push past the threshold is
 * stage 1, letting go is stage 2, and a second push the same way within dashTimeWindow triggers
 * the dash. Reset returns to stage 0 with a zero-length timer.
 */
using UnityEngine;

public class JaegerDashInput : MonoBehaviour
{
	public A_Dash actionDash;
	
	public float dashAxisThreshold = 0.5f;
	public float dashTimeWindow = 0.3f;
	
	private Timer dashTimeWindowTimer;
	private int tapStage;
	private int initialTapDirection;
	
	private void Start()
	{
		Reset();
	}

	private void Update()
	{
		// No taps are tracked while the dash timer is still running.
		if( !actionDash.DashTimer.expired )
			return;
		
		float axis = Input.GetAxisRaw( "Horizontal" );
		int direction = Mathf.RoundToInt( Mathf.Sign( axis ) );
		float valueAbs = Mathf.Abs( axis );

		if( valueAbs >= dashAxisThreshold )
		{
			if( tapStage == 0 )
				StageOne( direction );
			else if( tapStage == 2 )
			{
				// A second tap in the opposite direction starts over as a new first tap.
				if( direction != initialTapDirection )
					StageOne( direction );
				else
					Dash( direction );
			}
		}
		else if( valueAbs < dashAxisThreshold )
		{
			if( tapStage == 1 )
				StageTwo();
		}

		// The duration check skips the zero-length timer set by Reset, so only a running tap
		// window can expire.
		if( dashTimeWindowTimer.expired && dashTimeWindowTimer.duration != 0 )
			Reset();
	}

	private void StageOne( int direction )
	{
		tapStage = 1;
		dashTimeWindowTimer = new Timer( dashTimeWindow );
		initialTapDirection = direction;
	}

	private void StageTwo()
	{
		tapStage = 2;
	}

	private void Dash( int direction )
	{
		actionDash.Dash( direction );
		Reset();
	}

	private void Reset()
	{
		tapStage = 0;
		initialTapDirection = 0;
		dashTimeWindowTimer = new Timer( 0 );
	}
}
