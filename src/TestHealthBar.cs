/*
 * Draws debug health bars with immediate-mode GUI. The Jaeger bar fills red from the left. While
 * the awareness input has an auto-target, that entity's bar fills green from the right.
 */
using UnityEngine;

public class TestHealthBar : MonoBehaviour 
{
	public HealthStatus healthStatus;
	public EnemyAwarenessInput enemyAwarenessInput;

	private Entity lastEntity;

	private void Update()
	{
		lastEntity = enemyAwarenessInput.autoTarget;
	}

	private void OnGUI()
	{
		Rect r = new Rect(20, 30, 250, 20);
		Rect r2 = r;

		Color c = Color.white;
		c.a = 0.8f;

		GUI.color = c;
		GUI.DrawTexture(r, Imaging.blankTexture);

		c = Color.red;

		GUI.color = c;

		// Scales the 250-pixel bar by health over MAX_HEALTH, so half health gives 125 pixels.
		r.width *= healthStatus.health / HealthStatus.MAX_HEALTH;

		GUI.DrawTexture(r, Imaging.blankTexture);

		GUI.color = Color.black;

		GUI.Label(r2, "Jaeger");

		if (lastEntity != null)
		{
			var healthStatus = lastEntity.GetComponentInChildren<HealthStatus>();

			r = new Rect(Screen.width - 270, 30, 250, 20);
			r2 = r;

			c = Color.white;
			c.a = 0.8f;

			GUI.color = c;
			GUI.DrawTexture(r, Imaging.blankTexture);

			c = Color.green;

			GUI.color = c;

			float fill = healthStatus.health / HealthStatus.MAX_HEALTH;
			// Moves the left edge so the fill stays anchored to the right: fill 0.25 shifts x by
			// 187.5 and leaves a width of 62.5.
			r.x += r.width * (1 - fill);
			r.width *= fill;

			GUI.DrawTexture(r, Imaging.blankTexture);

			r = new Rect(Screen.width - 270, 30, 250, 20);

			GUI.color = Color.black;

			GUI.Label(r2, "Kaiju");
		}
	}
}
