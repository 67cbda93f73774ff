/*
 * Shows an "initializing" label with animated dots. Once a robot has loaded, it also shows the
 * icons of that robot's special moves, fading them in over 2 seconds. OnJeagerLoaded finds the
 * SpecialMoveManager, and icons are drawn only after it has been found. The robot-loaded
 * subscription exists only while the component is enabled.
 */
using UnityEngine;

public class SpecialMoveSimGUI : MonoBehaviour, IFadable
{
	private const int DOTS = 3;
	private const float DOTSPEED = 1;
	
	private float _alpha;
	public float alpha
	{
		get
		{
			return _alpha;
		}
		set
		{
			_alpha = value;
		}
	}
	
	private GUIStyle textStyle;
	private SpecialMoveManager smm;
	private float iconAlpha;
	
	private void Start()
	{
		textStyle = Hierarchy.GetComponentWithTag<GUIStyleList>().lookup["sm_sim_loading"].guiStyle;
	}
	
	private void OnJeagerLoaded( RobotHandle rh )
	{
		smm = rh.gameObject.GetComponentInChildren<SpecialMoveManager>();
		StartCoroutine( FadeIn() );
	}
	
	private void OnGUI()
	{		
		if (Event.current.type != EventType.Repaint) 
		    return;
		
		GUI.color = new Color( 1, 1, 1, alpha );
		
		// Gives 0 to 3 dots; at 4.6 seconds, 4.6 % 3 = 1.6, which rounds to 2.
		int dots = Mathf.RoundToInt( Time.time * DOTSPEED % DOTS );
		TextUtils.Label( Master2D.Rectangle( "SPECIALMOVE_SIM_LABEL" ), Localization.Translate( "special_move_initializing" ) + new string( '.', dots ), textStyle );
		
		if( smm == null )
			return;
		
		GUI.color = new Color( 1, 1, 1, alpha*iconAlpha );
		
		int i = 0;
		foreach( SpecialMove sm in smm.specialMoves )
			if( sm.icon )
				GUI.DrawTexture( Master2D.Rectangle( "SPECIALMOVE_SIM_"+(++i) ), sm.icon );
	}
	
	private System.Collections.IEnumerator FadeIn()
	{
		Timer t = new Timer( 2 );
		
		while( t )
		{
			// iconAlpha follows the timer's progress each frame, and is set to exactly 1 once the
			// timer ends.
			iconAlpha = t.progress;
			yield return null;
		}
		
		iconAlpha = 1;
	}
	
	private void OnEnable()
	{
		GameEvents.onRobotLoaded.Subscribe( OnJeagerLoaded );
	}
	
	private void OnDisable()
	{
		GameEvents.onRobotLoaded.Unsubscribe( OnJeagerLoaded );
	}
}
