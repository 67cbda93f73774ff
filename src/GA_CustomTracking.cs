/*
 * Sends a "Ping" design event to GA.API about once a minute while this component updates, and a
 * numbered fullscreen event whenever a resolution change leaves the game fullscreen. Awake
 * registers the component with Master2D for resolution updates, and OnResolutionChanged handles
 * those updates. The nested Events and Areas classes hold the string names used for tracking.
 */
using UnityEngine;

public class GA_CustomTracking : MonoBehaviour 
{
	public const float PING_INTERVAL = 60.0f;
	
	float lastEvent;

	int fullscreenSwitches = 0;

	#region mono

	protected void Awake()
	{
		Master2D.SubscribeToResolutionUpdates(this);
	}

	protected void Update()
	{
		// lastEvent starts at 0, so the first ping goes out once Time.time passes 60, and then
		// each later ping waits until 60 seconds past the previous one. For example, a ping at
		// 61.2 means the next one is sent on the first frame after 121.2.
		if(Time.time > lastEvent + PING_INTERVAL)
		{
			lastEvent = Time.time;

			GA.API.Design.NewEvent(Events.PING);
		}
	}

	#endregion

    #region Screen.fullScreen
    private void OnResolutionChanged()
    {
        // The counter is incremented before it is passed, so the first switch sends 1 and the
        // second sends 2. Changes that end windowed send nothing and leave the count unchanged.
        if (Screen.fullScreen)
            GA.API.Design.NewEvent(Events.FULLSCREEN, fullscreenSwitches += 1);
    }	
    #endregion

	/// <summary>
	/// Design event names passed to GA.API.Design.NewEvent.
	/// </summary>
	public class Events
	{
		public const string PING = "Ping";
		public const string FULLSCREEN = "SwitchToFullscreen";

        public const string DESIGN_SAVED            = "DesignSaved";
        public const string DESIGN_LOADED           = "DesignLoaded";
        public const string NEW_DESIGN              = "NewDesign";
        public const string EDIT_DESIGN             = "EditDesign";

        public const string SHARE                   = "PosterCreated";
        public const string SHARE_FACEBOOK          = "PosterUploadedToFacebook";
        public const string SHARE_FACEBOOK_DONE     = "PosterUploadedToFacebookResult";
        public const string SHARE_TWITTER           = "PosterUploadedToTwitter";
        public const string SHARE_TWITTER_DONE      = "PosterUploadedToTwitterResult";
        public const string SHARE_TUMBLR            = "PosterUploadedToTubmlr";
        public const string SHARE_TUMBLR_DONE       = "PosterUploadedToTubmlrResult";
        public const string SHARE_DOWNLOAD          = "PosterDownloaded";
	}

	public class Areas
	{
		public const string MAIN_MENU               = "WelcomeScreen";
		public const string BODY_PARTS              = "ConstructTab";
		public const string COLORS                  = "ColorsTab";
		public const string PUBLISH                 = "CreateAPosterTab";
	}
}
