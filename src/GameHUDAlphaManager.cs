using UnityEngine;

/// <summary>
/// Sets fade targets for seven HUD parts for each mode. Off hides all of them, OnlyAV keeps the AV
/// buttons, OnlyNotifiers also keeps notifications, and On shows everything. Any other mode gets
/// only the base handling.
/// </summary>
public class GameHUDAlphaManager : HudAlphaManager {

	public SpecialMoveGUI specialMoveGUI;
	public PlayerRankGUI playerRankGUI;
	public PlayerStatusGUI playerStatusGUI;
	public MiniMapGUI miniMapGUI;
	public AVButtons avButtons;
	public HealthBarDrawer healthBarDrawer;
	public Notifications notifications;

	protected override void ChangeMode(Mode to)
	{
		// The base handling runs before the fades for the new mode.
		base.ChangeMode(to);
		switch (to)
		{
			case Mode.Off:
				Fade(specialMoveGUI, 0);
				Fade(playerRankGUI, 0);
				Fade(playerStatusGUI, 0);
				Fade(miniMapGUI, 0);
				Fade(avButtons, 0);
				Fade(healthBarDrawer, 0);
				Fade(notifications, 0);
				break;
			case Mode.OnlyAV:
				Fade(specialMoveGUI, 0);
				Fade(playerRankGUI, 0);
				Fade(playerStatusGUI, 0);
				Fade(miniMapGUI, 0);
				Fade(avButtons, 1);
				Fade(healthBarDrawer, 0);
				Fade(notifications, 0);
				break;
			case Mode.OnlyNotifiers:
				Fade(specialMoveGUI, 0);
				Fade(playerRankGUI, 0);
				Fade(playerStatusGUI, 0);
				Fade(miniMapGUI, 0);
				Fade(avButtons, 1);
				Fade(healthBarDrawer, 0);
				Fade(notifications, 1);
				break;
			case Mode.On:
				Fade(specialMoveGUI, 1);
				Fade(playerRankGUI, 1);
				Fade(playerStatusGUI, 1);
				Fade(miniMapGUI, 1);
				Fade(avButtons, 1);
				Fade(healthBarDrawer, 1);
				Fade(notifications, 1);
				break;
		}
	}
}
