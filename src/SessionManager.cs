/*
 * Keeps a single persistent login session that talks to the hosting web page through
 * Application.ExternalCall. Login and Logout ask the page to act and, outside the editor, wait
 * until the page calls OnLogin or OnLogout back by this object's name; in the editor those
 * callbacks are invoked directly with a fixed user id. A successful login moves status to
 * LOGGED_IN, then LOGGED_IN_LOADING while LoadDesigns fetches the user's designs as JSON, ending
 * in LOGGED_IN_DONE or LOGGED_IN_ERROR. SaveDesign updates the local designs table at once and
 * uploads in the background, reporting through an UploadHandle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SessionManager : MonoBehaviour
{
	private const string EDITOR_USER_ID = "100000000000001";
	
	public enum Status
	{
		LOGGED_OUT,
		LOGGED_IN,
		LOGGED_IN_LOADING,
		LOGGED_IN_DONE,
		LOGGED_IN_ERROR
	}
	
	public EventInfo            loggedIn = new EventInfo();                 // event received when logged in, either via login or fb session saving.
	public EventInfo            loggedOut = new EventInfo();                // event received when logged out
	public EventInfo            loginCancelled = new EventInfo();

	public static SessionManager        instance { get; private set; }              // instance shortcut
	public string                       userId { get; private set; }                // current users id if logged in

	public Status                       status { get; private set; }                // current session state
	/// <summary>
	/// True in every LOGGED_IN state, including loading and error.
	/// </summary>
	public bool                         isLoggedIn { get { return status != Status.LOGGED_OUT; } } 

	public Dictionary<string, Hashtable>	designs { get; private set; }					// user jaeger loaded from web service

	/// <summary>
	/// Reads 1 when done and the editor timer's or request's progress while loading; LOGGED_OUT,
	/// LOGGED_IN and LOGGED_IN_ERROR all read 0.
	/// </summary>
	public float loadingProgress
	{
		get
		{
			if (status == Status.LOGGED_IN_DONE)
				return 1f;
			if (status == Status.LOGGED_IN_LOADING)
				return Application.isEditor ? editorTimer.progress : request.progress;
			return 0f;
		}
	}

	public TextAsset                        editorDesignsJson;

	private WWW                             request;
	private Timer                           editorTimer;
	private bool                            loginWasCancelled;

    protected virtual void Start()
    {
        // ensure only one exists
        if (instance != null)
        {
            // A duplicate destroys its own object; the instance check in OnDestroy then keeps it
            // from unregistering the surviving instance's page callbacks.
            Debug.LogWarning("Instance of SessionManager already present! Destroying this instance.");
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(this);

            Init();
        }
    }

	void Init()
	{
		status = Status.LOGGED_OUT;
		// The page is given this object's name and the method names, which is how OnLogin and
		// OnLogout get called back.
		Application.ExternalCall("registerLoginCallback", gameObject.name, "OnLogin");
		Application.ExternalCall("registerLogoutCallback", gameObject.name, "OnLogout");
	}

	protected void OnDestroy()
	{
		if (instance == this)
		{
			Application.ExternalCall("unregisterLoginCallback", gameObject.name, "OnLogin");
			Application.ExternalCall("unregisterLogoutCallback", gameObject.name, "OnLogout");
		}
	}
	
	// prompts a login request through the page - always use as a coroutine
	//
	public Coroutine Login()
	{
		return StartCoroutine(_Login());
	}

	IEnumerator _Login()
	{
		loginWasCancelled = false;
		Application.ExternalCall("doLogin");

        // In the editor OnLogin runs before the first yield, so the coroutine finishes at once;
        // otherwise it waits until loading has begun or a cancel is reported.
        if (Application.isEditor)
            OnLogin(EDITOR_USER_ID);
        else
		    while ((status == Status.LOGGED_OUT || status == Status.LOGGED_IN) && !loginWasCancelled)
			    yield return null;
	}

	// logs user out
	//
	public Coroutine Logout()
	{
		return StartCoroutine(_Logout());
	}

	IEnumerator _Logout()
	{
		Application.ExternalCall("doLogout");

        if (Application.isEditor)
            OnLogout(null);
        else
		    while (status != Status.LOGGED_OUT)
			    yield return null;
	}

	// called when login (after javascript has logged in)
	//
	void OnLogin(string userId)
	{
		// A null or empty id is taken as a cancelled login and leaves status unchanged.
		if (string.IsNullOrEmpty(userId))
		{
			loginWasCancelled = true;
			loginCancelled.Invoke();
		}
		else
		{
			this.userId = userId;    // store for later
			status = Status.LOGGED_IN;
			loggedIn.Invoke();
	
			LoadUserData();
		}
	}

	// called when user logs out
	//
	void OnLogout(string userId = null)
	{
		this.userId = null;
		status = Status.LOGGED_OUT;
		loggedOut.Invoke();
	}

	protected virtual Coroutine LoadUserData()
	{
		status = Status.LOGGED_IN_LOADING;
		return StartCoroutine("LoadDesigns");
	}

	protected IEnumerator LoadDesigns()
	{
		object result = null;
		// editor mode does not make a www query, uses the editor designs
		if (Application.isEditor)
		{
			editorTimer = new Timer(1f);
			while (editorTimer)
				yield return null;
			
			result = JSON.JsonDecode(editorDesignsJson.text);
		}
		else
		{
			string url = string.Format("{0}index.php?module=jaeger_designs", Web.baseUrl, userId);
			request = Web.Call(url);
			yield return request;

			result = Web.ParseRequest(request);
		}

		// A result that is not a Hashtable, a missing designs list or a duplicate hash lands in
		// the catch, which clears designs and sets LOGGED_IN_ERROR.
		try
		{
			Hashtable response = (Hashtable)result;
			ArrayList designsNode = (ArrayList)response["designs"];

			designs = new Dictionary<string, Hashtable>();
			foreach (Hashtable node in designsNode)
			{
				string hash = node["hash"].ToString();
				Hashtable data = node["data"] == null ? null : (Hashtable)node["data"];
				designs.Add(hash, data);
			}

			status = Status.LOGGED_IN_DONE;
			Debug.Log("Loaded " + designs.Count + " custom designs", this);
		}
		catch (Exception)
		{
			Debug.Log("Exception. design -> null");
			designs = null;
			status = Status.LOGGED_IN_ERROR;
		}
	}

	public Coroutine SaveDesign(string hash, string data, out UploadHandle handle)
	{
		// The local table is updated before the upload, so it holds the new design even if the
		// upload fails; designs must be non-null, so loading must have succeeded.
		designs[hash] = (Hashtable)JSON.JsonDecode(data);
		handle = new UploadHandle();
		return StartCoroutine(UploadDesign(hash, data, handle));
	}

	IEnumerator UploadDesign(string hash, string data, UploadHandle handle)
	{
		string url = string.Format("{0}api/save/{1}/{2}/", Web.baseUrl, userId, hash);
		string postData = string.Format("{{ \"hash\": \"{0}\", \"data\": {1} }}", hash, data);
		WWW www = Web.Call(url, postData);

		while(!www.isDone)
		{
			float progress = www.uploadProgress;
			// Values below 1 are passed through so that 1 is only reached after the response is
			// parsed.
			if (progress < 1f)
				handle.progress = progress;
			yield return null;
		}

		object response = Web.ParseRequest(www);
		// Only the exact string RESPONSE_SUCCESS marks the handle valid; a failure still sets
		// progress to 1, so callers must check isValid.
		if (response as string == "RESPONSE_SUCCESS")
		{
			Debug.Log("Upload complete");
			handle.MarkValid();
			handle.progress = 1f;

            GA.API.Design.NewEvent("DesignSaved");
		}
		else
		{
			Debug.Log("Upload failed");
			handle.progress = 1f;
		}
	}
}
