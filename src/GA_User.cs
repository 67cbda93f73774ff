/*
 * Builds a new-user analytics event from optional gender, birth year and friend count, and queues
 * it through GA_Queue unless none of them yields a field.
 */
using System.Collections.Generic;

public class GA_User {
	public enum Gender
	{
		Unknown,
		Male,
		Female
	}
	
	public GA_User()
	{

	}
	
	public void NewUser(GA_User.Gender gender, int? birth_year, int? friend_count)
	{
		CreateNewUser(gender, birth_year, friend_count);
	}
	
	void CreateNewUser(GA_User.Gender gender, int? birth_year, int? friend_count)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		
		// Unknown gender adds no field, while male and female are sent as single characters.
		if(gender == GA_User.Gender.Male)
			eventData.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'M');
		else if (gender == GA_User.Gender.Female)
			eventData.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Gender], 'F');
			
		if(birth_year.HasValue)
		{
			// A birth year of zero is treated as missing, whereas a friend count of zero is still
			// sent.
			if(birth_year.Value != 0)
				eventData.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Birth_year], birth_year.ToString());
		}
		
		if(friend_count.HasValue)
		{
			eventData.Add(GA_ServerFieldTypes.Fields[GA_ServerFieldTypes.FieldType.Friend_Count], friend_count.ToString());
		}
		
		if(eventData.Count == 0) // not enough info
		{
            GA.LogWarning("GA: No data to send with NewUser event; event will not be added to queue");
			return;
		}
		
		GA_Queue.AddItem(eventData, GA_Submit.CategoryType.GA_User, false);
	}
}
