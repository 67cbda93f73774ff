/*
 * At start, if the translated onibaba_available text equals "true", every listed wave spawns
 * onibabaPrefab instead.
 */
using UnityEngine;

public class ReplaceWithRealOnibaba : MonoBehaviour 
{
	public GameObject onibabaPrefab;
	public AttackWave[] attackWaves;

	void Start()
	{
		bool right = Localization.Translate("onibaba_available") == "true" ? true : false;
		if(right)
		{
			foreach(var wave in attackWaves)
			{
				wave.combatantPrefab = onibabaPrefab;
			}
		}
	}
}
