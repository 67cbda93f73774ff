// Stand-in for the analytics SDK: logs each event it is given.
using System.Collections.Generic;
using UnityEngine;

public static class GA
{
	public static readonly GA_API API = new GA_API();
	public static readonly GA_Settings Settings = new GA_Settings();

	public static void Log(object msg)
	{
		Debug.Log(msg);
	}

	public static void LogWarning(object msg)
	{
		Debug.LogWarning(msg);
	}
}

public class GA_API
{
	public readonly GA_Design Design = new GA_Design();
	public readonly GA_Submit Submit = new GA_Submit();
}

public class GA_Design
{
	public void NewEvent(string eventName)
	{
		Debug.Log("GA event: " + eventName);
	}

	public void NewEvent(string eventName, float eventValue)
	{
		Debug.Log("GA event: " + eventName + " " + eventValue);
	}
}

public class GA_Settings
{
	public void SetCustomArea(string customArea)
	{
	}
}

public class GA_Submit
{
	public enum CategoryType
	{
		GA_User
	}

	/// <summary>
	/// The keys are ignored in this stub, so nothing is ever sent, whereas the real SDK keeps them
	/// to submit events.
	/// </summary>
	public void SetupKeys(string gameKey, string secretKey)
	{
	}
}

public static class GA_Queue
{
	public static void AddItem(Dictionary<string, object> parameters, GA_Submit.CategoryType type, bool stack)
	{
		Debug.Log("GA event: " + type + " " + string.Join(" ", parameters));
	}
}

public static class GA_ServerFieldTypes
{
	public enum FieldType
	{
		Gender,
		Birth_year,
		Friend_Count
	}

	public static readonly Dictionary<FieldType, string> Fields = new Dictionary<FieldType, string>
	{
		{ FieldType.Gender, "gender" },
		{ FieldType.Birth_year, "birth_year" },
		{ FieldType.Friend_Count, "friend_count" }
	};
}

public static class GA_ExampleHighScore
{
	public static void AddScore(int score, string targetName, Vector3 position)
	{
	}

	public static void GameOver(Vector3 position)
	{
	}
}
