/*
 * Shows the player's rank name and a spinning rank icon, both faded by alpha. The label style is
 * looked up by name once, at Start.
 */
using UnityEngine;

public class PlayerRankGUI : MonoBehaviour, IFadable
{
	public Texture2D[] rankIcons;
	public string labelStyleName;

	GUIStyleAsset labelStyle;

	const float SPEED = 100f;

	float _alpha = 0;

	public float alpha	{	get { return _alpha; }	set { _alpha = value; }	}

	void Start()
	{
		GUIStyleList styles = Hierarchy.GetComponentWithTag<GUIStyleList>();
		labelStyle = styles.lookup[labelStyleName];
	}

	void OnGUI()
	{
		if(alpha == 0)
			return;

		if(Event.current.type != EventType.Repaint)
			return;

		GUI.color = new Color(1, 1, 1, alpha);

		TextUtils.Label(Master2D.Rectangle("RANK_GUI_LABEL"), PlayerStats.rankName, labelStyle.guiStyle);

		GL.PushMatrix();

		Rect rect = Master2D.Rectangle("RANK_GUI_ICON");
		Vector2 pivot = rect.Center();
		// The icon turns about the vertical axis at 100 degrees per second. It is drawn centered
		// on the origin and then translated to the pivot at depth -50, so it spins about the
		// rect's center. The icon is picked by indexing with PlayerStats.rank.
		GL.MultMatrix(Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, -50), Quaternion.AngleAxis(Time.time * SPEED % 360, Vector3.down), Vector3.one));
		GUI.DrawTexture(rect.SetCenter(Vector2.zero), rankIcons[PlayerStats.rank]);

		GL.PopMatrix();
	}
}
