using UnityEngine;

public class LogInOutBtn : OnGUIIconTextButton
{
	protected override void Click()
	{
		if (SessionManager.instance.isLoggedIn)
		{
			SessionManager.instance.Logout();
		}
		else
		{
			// The page's login popup would be hidden behind a fullscreen player.
			Screen.fullScreen = false;
			SessionManager.instance.Login();
		}
	}
}
