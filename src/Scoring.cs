using System.Collections;
using UnityEngine;

public class Scoring : MonoBehaviour
{
	public int score;

	public void AddScore(int points)
	{
		score += points;
	}

	// The mission is saved by number, 1 to 5, as in the door unlocks.
	public Hashtable ToSaveData()
	{
		Hashtable ht = new Hashtable();
		ht.Add("mission", (int)CurrentMission.missionType + 1);
		ht.Add("score", score);
		return ht;
	}
}
