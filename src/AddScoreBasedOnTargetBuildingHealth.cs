using UnityEngine;

// Score for the health left in the level's target buildings: pointsPerHealth per unit, floored.
public class AddScoreBasedOnTargetBuildingHealth : MonoBehaviour
{
	public int pointsPerHealth = 20;

	public int score
	{
		get
		{
			float health = 0f;
			foreach (GameObject building in Hierarchy.GetComponentWithTag<TargetBuildingAssignmentManager>("Managers").levelTargetBuildings)
			{
				HealthStatus status = building.GetComponentInChildren<HealthStatus>();
				if (status != null)
					health += status.health;
			}
			return Mathf.FloorToInt(pointsPerHealth * health);
		}
	}
}
