using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows the frame rate averaged over the last smoothingSteps frames.
/// </summary>
public class FpsCounter : MonoBehaviour {
	//MY FRAMERATE COUNTER
	public int smoothingSteps = 10;
	float[] fps;
	int fpsIndex;
	List<float> frameRate = new List<float>();
	
	public static FpsCounter instance;
	
	void Start() {
		instance = this;
		// Raises the frame cap so the counter measures rendering speed rather than the limit.
		Application.targetFrameRate = 10000;
		fps = new float[smoothingSteps];
		StartCoroutine( CaluclateFps() );
	}

	IEnumerator CaluclateFps()
	{
		while( true )
		{
			StoreFps( 1f/Time.deltaTime );
			yield return null;
		}
	}
	
	float GetFps(){
		float total = 0;
		foreach( float t in fps ) {
			// add up all steps
			total += t;
		}
		// Divides by the full window, so the value reads low until smoothingSteps frames have been
		// stored.
		total /= smoothingSteps;
		return total;
	}
	
	void StoreFps( float frames ){
		// This list grows by one entry every frame and is never read or cleared here.
		frameRate.Add( frames );
		fps[fpsIndex] = frames;
		fpsIndex++;
		fpsIndex %= smoothingSteps;
	}
	
	void OnGUI(){
		GUI.depth = -3000;
		
		GUI.Label(new Rect(Screen.width - 210, 30, 100, 25), ConvertToString(GetFps(), 1));	//Current framerate (Smoothed over a few frames)
	}
	
	/// <summary>
	/// Formats with a fixed number of decimals. For 59.87 with 1 decimal: floor(598.7) = 598, which
	/// gives 59.8.
	/// </summary>
	string ConvertToString(float num, int decimalPlace){
		//Negative
		bool isNegative = (num < 0);
		num = Mathf.Abs(num);
		
		//Value to string
		string s_fraction = Mathf.FloorToInt(num * Mathf.Pow(10f, decimalPlace)).ToString();	//Letz convert float to integer
		// Pads to decimalPlace digits. For 0.05 with 2 decimals, "5" becomes "05" and then "0.05".
		if(s_fraction.Length <= decimalPlace)	//We want a fixed length of characters
			s_fraction = new string('0', decimalPlace - s_fraction.Length) + s_fraction;	//Pad front with zeroes
		
		//Add the floored version with comma
		string s_float = s_fraction.Insert(s_fraction.Length - decimalPlace, ".");	//Insert the comma
		if(Mathf.FloorToInt(num) == 0)
			s_float = "0" + s_float;	//Pad front with a zero (eg 0.70 or 0.1342)
		
		//Add sign
		if(isNegative)	//Add the negative sign back
			s_float = "-" + s_float;
		
		return s_float;
	}
}
