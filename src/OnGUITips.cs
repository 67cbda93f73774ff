using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// On Screen Text Label displayed as stylized font
/// with multi-line support. Centered alignment.
/// 
/// Supports the use of only Tween Alpha and 
/// Mask. Position and scaling currently unsupported.
/// </summary>
public class OnGUITips : OnGUILabel
{
	public List<string> tutorialTips;
	
	public float durationBetweenTips = 8.0f;
	public bool showOnce = true;
	
	private bool loop, draw;
	private bool firstRun = true;

	private Vector2 initCenterPos;
	public Vector2 fullScreenCenterRelPos;

	private void Start()
	{
		initCenterPos = rect.center;
		Master2D.SubscribeToResolutionUpdates(this);
	}

	private void OnResolutionChanged()
	{
		// Above 1000 pixels wide the tip moves to a screen-relative position; otherwise it returns
		// to the centre it had at Start.
		if(Screen.width > 1000)
		{
			SetRelativeCenter(fullScreenCenterRelPos);
		}
		else
		{
			SetCenter(initCenterPos);
		}
	}
	
	public void ShowTips()
	{
		if(firstRun)
		{
			alpha = 0.0f;
			loop = false;
			
			// just in case
			StopCoroutine("DoShowTips");
			StartCoroutine("DoShowTips");
		}

		// With showOnce set, only the first ShowTips call starts the tips; later calls do nothing.
		if(showOnce)
		{
			firstRun = false;
		}
	}
	
	public void LoopTips()
	{
		loop = true;
		
		// just in case
		StopCoroutine("DoShowTips");
		StartCoroutine("DoShowTips");
	}
	
	/// <summary>
	/// Returns the coroutine so callers can yield until the fade-out finishes.
	/// </summary>
	public Coroutine StopTips()
	{
		StopCoroutine("DoStopTips");
		return StartCoroutine("DoStopTips");
	}

	IEnumerator DoStopTips()
	{
		StopCoroutine("DoShowTips");
	
		yield return FadeAlpha(0.0f, 0.25f, EasingType.easeOut);
		loop = false;
		draw = false;
	
		yield break;
	}
	
	IEnumerator DoShowTips()
	{
		draw = true;
		do
		{
			foreach(var tip in tutorialTips)
			{
				SetText(tip);
				// The fade runs without being awaited, so it overlaps the wait; each tip takes
				// about durationBetweenTips plus one second.
				FadeAlpha(1.0f, 0.25f, EasingType.easeOut);

				yield return new WaitForSeconds(durationBetweenTips);

				FadeAlpha(0.0f, 0.25f, EasingType.easeIn);
				yield return new WaitForSeconds(1.0f);
			}
		
			// Yields one frame per pass so an empty tip list with loop set does not spin forever
			// within a single frame.
			yield return null;
			
		} while(loop);
		
		draw = false;
	}
	
	void OnGUI()
	{
		if(draw)
		{
			Draw();
		}
	}
}
