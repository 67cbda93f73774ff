/*
 * On Start, hands the example's game key and secret key to GA.API.Submit.SetupKeys and logs that
 * the keys were changed.
 */
using UnityEngine;

public class GA_ExampleManager : MonoBehaviour {

	string _exampleGameKey = "YOUR_GAME_KEY";
	string _exampleSecretKey = "YOUR_SECRET_KEY";

	void Start () {
		GA.API.Submit.SetupKeys(_exampleGameKey, _exampleSecretKey);
		GA.Log("Changed GameAnalytics Game Key and Secret Key for this example game.");
	}
}
