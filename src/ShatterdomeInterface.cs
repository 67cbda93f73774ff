/*
 * Drives the shatterdome hub: an intro camera pan and moving car, hover and click on the robot and
 * the door, a robot selection popup, and a cheat code window. Start waits one frame, fades in,
 * waits for the level to be ready, loads the cheat table, then registers with the mouse lock.
 * OnGUI shows a spinning load icon until the robot has loaded; after that it draws the popups and
 * handles scene interaction, which is skipped while any popup is open. Clicking the door pans the
 * camera, fades out, loads another scene additively and destroys the hub.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Hashtable = System.Collections.Hashtable;

public class ShatterdomeInterface : MonoBehaviour, MouseLock.MouseElement
{
	public GUIStyleAsset popupBackground;
	public GUIStyleAsset popupButton;
	public GUIStyleAsset popupText;
	public GUIStyleAsset titleText;

	public GUIStyleAsset designerButton;

	public GUIStyleAsset cheatWindow;
	public GUIStyleAsset cheatTitle;
	public GUIStyleAsset cheatTextBox;
	public GUIStyleAsset cheatLink;

	public GUIStyleAsset jaegerButtonStyle;
	public GUIStyleAsset loadingInfoStyle;

	public Texture2D eagleIcon;
	public Texture2D hammerIcon;
	public Texture2D exclamationIcon;
	public Texture2D facebookIcon;

	public Texture2D selectTexture;
	public Texture2D clearTexture;

	public Texture2D tickIcon;
	public Texture2D loadIcon;

	public GameObject shatterdome;

	public List<string> buttonKeys;

	private bool designerPopup;
	private bool simulatorPopup;
	private bool cheatPopup = true;
	private bool cheatResult = false;
	
	private MouseLock mouseLock;
	
	private GUIContent designerContent;
	private GUIContent facebookContent;

	private string confirmationURL;

	private RobotHandle handle;

	private bool mouseOnRobot;
	private bool mouseOnDoor;

	public Collider robotCollider;
	public Collider doorCollider;
	public Camera camera;

	private string cheatTextField;

	private string cheatSignature = string.Empty;
	/// <summary>
	/// Editor-only table mapping code signatures to cheat names. Its keys have to equal what
	/// Web.CalcSignature returns for the upper-cased typed text.
	/// </summary>
	private string cheatJSON = @"
{		
	""e1b95d57d9fb95369328a6967e919b69da4ce038d0df9d17afc05a66890e4680"": ""UnlockAllMissions"",
	""a40a7220268d9c1b56816192631d340992e96497452c198cb83f8a9fa0932397"": ""LessDamage"",
	""c9100e0452a68700cc748519ca6f6078ba5efdf763f4f94ffd1e452d7869e95d"": ""HardcoreMode"",
	""0212e50c64120dcbe0c0357db64c50115092fe5df3efb8f6c7447f1bacd09ecc"": ""GodMode""
}
";

	/// <summary>
	/// Maps cheat names to localization keys for the unlock message. A cheat name missing here
	/// makes the dictionary lookup in ShowCheatResult throw.
	/// </summary>
	private Dictionary<string, string> unlockKeys	= new Dictionary<string, string>()
	{ 
		{ "UnlockAllMissions", "unlocked_all_missions"	},
		{ "LessDamage"		,  "unlocked_less_damage" 	},
		{ "HardcoreMode"	,  "unlocked_hardcore_mode" },
		{ "GodMode"			,  "unlocked_god_mode" 		},
	};
	
	/// <summary>
	/// Signature-to-cheat-name table. If loading fails it stays empty, so no typed code matches.
	/// </summary>
	private Hashtable cheats				 = new Hashtable();
	private string unlockedMessageKey;

	public GameObject cameraControlObject;

	public bool isActive { get; private set; }

	/// <summary>
	/// Caches one decoded texture per design. Hashtable doesn't override equality, so entries are
	/// keyed by reference.
	/// </summary>
	private Dictionary<Hashtable, Texture2D> table = new Dictionary<Hashtable,Texture2D>();
	private Texture2D GetImage(Hashtable hash)
	{
		if (!table.ContainsKey(hash))
		{
			// Decodes the base64 "icon" entry only on first request. LoadImage resizes the 64x64
			// placeholder to the decoded image's own size.
			string image = (string)hash["icon"];
			byte[] bytes = System.Convert.FromBase64String(image);
			Texture2D texture = new Texture2D(64, 64);
			texture.LoadImage(bytes);
			texture.Apply();
			table.Add(hash, texture);
		}
		
		return table[hash];
	}
	
	public Renderer doorText;
	public Renderer jaegerText;

	private float angle = 0f;

	public Transform car;
	public Transform targetTransform;

	private bool carWasAnimated;

	public AudioAsset hoverSound;
	public AudioAsset clickSound;
	public AudioAsset carAudio;
	public AudioAsset ambient;
	public AudioPlayer ambientPlayer;
	
	IEnumerator Start()
	{
		// Disabling the component keeps OnGUI from running until initialization below finishes and
		// re-enables it.
		enabled = false;
		yield return null;

		FaderOnGUI.Maxxed();
		FaderOnGUI.FadeIn(3f);

		ambientPlayer.PlayAsset(ambient);

		yield return LevelInitialization.WaitUntilReady();
		enabled = true;
		
		cheatTextField = Localization.Translate("CHEAT_WINDOW_INITIAL_TEXTBOX");

		designerContent = new GUIContent(string.Empty , hammerIcon);
		facebookContent = new GUIContent(string.Empty , facebookIcon);

		jaegerText.enabled = false;
		doorText.enabled = false;
			
		jaegerText.GetComponent<LocalizedTextMesh>().key = "SHATTERDOME_TEXT_ABOVE_JAEGER";
		doorText.GetComponent<LocalizedTextMesh>().key = "SHATTERDOME_TEXT_ABOVE_DOOR";

		GameJaegerLoader gjl = Hierarchy.GetComponentWithTag<GameJaegerLoader>("BundleLoader");
		handle = gjl.handle;
		
		object json;

		// In the editor the embedded table is parsed. A failed parse is replaced with the marker
		// string that the check below treats as failure.
		if (Application.isEditor)
		{
			json = JSON.JsonDecode(cheatJSON);
			if(!JSON.LastDecodeSuccessful())
			{
				json = "RESPONSE_FAIL";
			}
		}
		else
		{
			string url = string.Format("{0}index.php?module=talvavan_codes", Web.baseUrl);
			WWW request = Web.Call(url);
			yield return request;
			
			json = Web.ParseRequest(request);
		}
		
		// The as-cast gives null for a Hashtable, so only the marker string reaches the error
		// branch.
		if ((json as string) == "RESPONSE_FAIL")
		{
			Debug.LogError("Cheat Json failed");
		}
		else
		{
			cheats = (Hashtable)json;
		}
		
		// Polls once per frame until the MouseLock tagged "Input" exists, then registers this
		// element with it.
		do
		{
			mouseLock = Hierarchy.GetComponentWithTag<MouseLock>("Input");
			yield return null;
		}
		while (mouseLock == null);
		
		mouseLock.RegisterElement(this);

		// Login state is sent as 1 or 0 with the analytics event.
		int v = SessionManager.instance.isLoggedIn ? 1 : 0;

		GA.API.Design.NewEvent("ShatterdomeEntered", v);
	}
	
	private void OnEnable()
	{
		isActive = true;
		GameEvents.onRobotLoaded.Subscribe(OnRobotLoaded);
	}

	private void OnDisable()
	{
		if(mouseLock != null) mouseLock.UnRegisterElement(this);
		isActive = false;

		GameEvents.onRobotLoaded.Unsubscribe(OnRobotLoaded);
	}
	
	private void OnRobotLoaded(RobotHandle h)
	{
		handle = h;
		
		// Only the first loaded robot starts the intro pan and the car; later loads just replace
		// the handle.
		if(!carWasAnimated)
		{
			StartCoroutine ("DoStartPan");
			carWasAnimated = true;
			StartCoroutine("AnimateCar");
		}
	}

	public ShatterdomeCameraBehaviour mainCameraScript;
	public CameraPanFromAnywhere panToDoor;
	public CameraPanFromAnywhere startPan;

	/// <summary>
	/// Cuts to the start pan, waits until it stops panning, then cross-fades over 0.5 seconds to
	/// the mouse-look camera.
	/// </summary>
	IEnumerator DoStartPan()
	{
		CameraControl cc = cameraControlObject.GetComponent<CameraControl>();
		cc.HardCut(startPan);	
		
		while (startPan.panning) 
		{
			yield return null;
		}
		
		cc.CrossFade(mainCameraScript, 0.5f);
	}

	/// <summary>
	/// Plays the car sound after 3.5 s, then after another 2.5 s drives the car toward the target
	/// at 3 units per second.
	/// </summary>
	IEnumerator AnimateCar()
	{
		yield return new WaitForSeconds(3.5f);
		AudioPlayer.Blast(carAudio);
		yield return new WaitForSeconds(2.5f);
		
		Vector3 dir = targetTransform.position - car.position;
		Vector3 orgPos = car.position;
		
		car.forward = dir;
		float total = 0f;
		while (true)
		{
		float magn = Time.deltaTime * 3.0f;
		total += magn;
		
		// Distance is clamped to the gap to the target, so the car stops there. For example, a
		// 12-unit gap takes 4 seconds, after which the loop keeps setting the same position.
		total = Mathf.Clamp(total, 0f, dir.magnitude);
		
			car.position = orgPos + car.forward * total ;
			yield return null;
		}
	}
	
	/// <summary>
	/// Draws the robot selection popup. When the session is logged in and its designs have loaded,
	/// each non-null design gets a button whose rectangle is named by buttonKeys in order; clicking
	/// one loads that design.
	/// </summary>
	void ShowDesignerPopup()
	{
		// Canvas
		GUI.Label(Master2D.Rectangle("ROBOT_SELECTION"), string.Empty, popupBackground.guiStyle);
		GUI.Label(Master2D.Rectangle("ROBOT_SELECTION_TITLE"), Localization.Translate("ROBOT_SELECTION_TITLE"), titleText.guiStyle);
		GUI.Label(Master2D.Rectangle("ROBOT_SELECTION_TITLE_2"), Localization.Translate("TO_SIMULATOR_ROOM_TITLE"), titleText.guiStyle);

		// Buttons
		
		/// -- Simulator
		designerContent.text = "  " + (StickyStrings.ToStickyUpper(Localization.Translate("TO_SIMULATOR_ROOM_BUTTON")));
		if (GUI.Button(Master2D.Rectangle("ROBOT_SELECTION_DESIGNER_BUTTON"), designerContent, designerButton.guiStyle))
		{
			designerPopup = false;
			ConfirmationPopup.ShowURLPopup(exclamationIcon, Localization.TranslateSheet("Links", "designer_url"), "external_link_query_text", clickSound);
		}

		/// -- Cancel
		if (GUI.Button(Master2D.Rectangle("ROBOT_SELECTION_CANCEL"), StickyStrings.ToStickyUpper(Localization.Translate("CANCEL")), popupButton.guiStyle))
		{
			AudioPlayer.Blast(clickSound);
			designerPopup = false;
		}

		// Robots
		if (SessionManager.instance.isLoggedIn)
		{
			if (SessionManager.instance.status == SessionManager.Status.LOGGED_IN_DONE)
			{
				// i counts only drawn designs, so skipped nulls leave no gaps. buttonKeys needs at
				// least as many entries as there are non-null designs.
				int i = 0;
				
				foreach (KeyValuePair<string, Hashtable> design in SessionManager.instance.designs)
				{
					if (design.Value == null) continue;
					
					if (GUI.Button(Master2D.Rectangle(buttonKeys[i]), GetImage(design.Value), jaegerButtonStyle.guiStyle))
					{
						AudioPlayer.Blast(clickSound);
						LoadJaeger(design.Value);
					}
					
					i++;
				}
				
				if (i == 0)
				{
					GUI.Label(Master2D.Rectangle("ROBOT_SELECTION_SELECTION"), Localization.Translate("FACEBOOK_NO_DESIGNS"), loadingInfoStyle.guiStyle);
				}
			} 
			else 
			{
				GUI.Label (Master2D.Rectangle("ROBOT_SELECTION_SELECTION"), Localization.Translate("FACEBOOK_LOADING_ROBOTS"), loadingInfoStyle.guiStyle);
			}
		}
		else
		{
			// Without a login, a login button is shown instead. Starting the login also leaves
			// fullscreen.
			facebookContent.text = "  " + (StickyStrings.ToStickyUpper(Localization.Translate("FACEBOOK_LOGIN_BUTTON_TEXT")));
			if (GUI.Button(Master2D.Rectangle("ROBOT_SELECTION_FACEBOOK_BUTTON"), facebookContent, designerButton.guiStyle))
			{
				AudioPlayer.Blast(clickSound);
				SessionManager.instance.Login();
				
				if(Screen.fullScreen)
				{
					FullScreen.ToggleFullScreen();
				}
			}
		}
	}

	void ShowCheatResult()
	{
		// The unlock message key comes from unlockedMessageKey, which ShowCheatPopup set from the
		// matched cheat.
		string unlockKey = unlockKeys[unlockedMessageKey];
		
		GUI.Label(Master2D.Rectangle("SIMULATOR_QUERY"), string.Empty, popupBackground.guiStyle);
		GUI.DrawTexture(Master2D.Rectangle("SIMULATOR_QUERY_ICON"), exclamationIcon, ScaleMode.ScaleToFit);
		GUI.Label(Master2D.Rectangle("SIMULATOR_QUERY_TEXT") , StickyStrings.ToStickyUpper(Localization.Translate("cheat_code_unlocked", Localization.Translate(unlockKey))), popupText.guiStyle);
		
		if (GUI.Button(Master2D.Rectangle("SIMULATOR_QUERY_YES"), StickyStrings.ToStickyUpper(Localization.Translate("OK")), popupButton.guiStyle))
		{
			// OK returns to the cheat window by clearing cheatResult.
			cheatPopup = true;
			AudioPlayer.Blast(clickSound);
			cheatResult = false;
		}
	}

	void ShowCheatPopup()
	{
		GUI.Label(Master2D.Rectangle("CHEAT_WINDOW"), string.Empty, cheatWindow.guiStyle);
		GUI.Label(Master2D.Rectangle("CHEAT_WINDOW_TITLE"), Localization.Translate("CHEAT_WINDOW_TITLE"), cheatTitle.guiStyle);
		
		if (GUI.Button(Master2D.Rectangle("CHEAT_WINDOW_LINK"), Localization.Translate("CHEAT_WINDOW_LINK"), cheatLink.guiStyle))
		{
			ConfirmationPopup.ShowURLPopup(exclamationIcon, Localization.TranslateSheet("Links", "talvavan_url"), "external_link_query_talvavan", clickSound);
		}
		
		// Names the text field below so its focus can be tested and dropped.
		GUI.SetNextControlName("cheatfield");

		if (cheatResult)
		{
			// While a result is shown, focus is dropped so the field stops taking keys.
			GUI.FocusControl(string.Empty);
		}

		// The field is limited to 25 characters and upper-cased on every call, so codes match
		// regardless of typed case.
		cheatTextField = GUI.TextField(Master2D.Rectangle("CHEAT_WINDOW_TYPE_AREA"), cheatTextField, 25, cheatTextBox.guiStyle).ToUpper();
		
		if(cheatTextField.IndexOf('\n') >= 0)
		{
			// Newlines are stripped so Enter doesn't change the signature.
			cheatTextField = cheatTextField.Replace("\n", string.Empty);
		}

		// The signature of the current text is recomputed on every GUI event and looked up in the
		// cheat table.
		cheatSignature = Web.CalcSignature(cheatTextField);

		if (cheats.ContainsKey(cheatSignature))
		{
			GUI.DrawTexture(Master2D.Rectangle("CHEAT_WINDOW_TYPE_TICK"), tickIcon);
		}

		// GUI.changed restricts the unlock to the event in which the text changed, so a matching
		// code left in the box doesn't fire again after OK.
		if (GUI.changed && cheats.ContainsKey(cheatSignature))
		{
			unlockedMessageKey = (string)cheats[cheatSignature];
			cheatResult = true;
			AudioPlayer.Blast(clickSound);
		}
		
		// Clears the placeholder once the field has focus. The comparison uses the upper-cased
		// translation because the field text is upper-cased.
		if(GUI.GetNameOfFocusedControl() == "cheatfield" && cheatTextField == Localization.Translate("CHEAT_WINDOW_INITIAL_TEXTBOX").ToUpper())
		{
			cheatTextField = string.Empty;
		}
	}

	private bool Raycast(Collider c)
	{
		Vector2 pos = Event.current.mousePosition;

		// GUI mouse y grows downward while ScreenPointToRay expects y growing upward. For example,
		// on a 600-pixel-tall screen a GUI y of 100 becomes 500. Hits beyond 1000 units are
		// ignored.
		pos.y = Screen.height - pos.y;
		Ray r = camera.ScreenPointToRay(pos);
		
		RaycastHit hit;
		return c.Raycast(r, out hit, 1000f);
	}

	private void OnEnterRobot()
	{
		AudioPlayer.Blast(hoverSound);
		// Swaps every mask on the robot to the select texture and shows the label above it;
		// OnExitRobot puts back the clear texture.
		handle.gameObject.GetComponent<RobotShaderSettings>().SetAllMasks(selectTexture);
		jaegerText.enabled = true;
	}
	
	private void OnExitRobot()
	{
		handle.gameObject.GetComponent<RobotShaderSettings>().SetAllMasks(clearTexture);
		jaegerText.enabled = false;
	}

	private void OnEnterDoor()
	{
		AudioPlayer.Blast(hoverSound);
		// Outlines the door by setting the shader's _OutlineColorCode texture; OnExitDoor restores
		// the clear texture.
		doorCollider.GetComponent<Renderer>().material.SetTexture("_OutlineColorCode", selectTexture);
		doorText.enabled = true;
	}
	
	private void OnExitDoor()
	{
		doorCollider.GetComponent<Renderer>().material.SetTexture("_OutlineColorCode", clearTexture);
		doorText.enabled = false;
	}
	
	private void DoSceneInteraction()
	{
		// Both tests need a loaded robot handle, so nothing highlights before the robot exists.
		bool hit = (handle != null && Raycast(robotCollider));

		// Enter and exit handlers run only when the hit state changes, so the sound and highlight
		// fire once per crossing rather than on every GUI event.
		if(mouseOnRobot != hit)
		{
			mouseOnRobot = hit;
			
			if(mouseOnRobot)
			{
				OnEnterRobot();
			}
			else
			{
				OnExitRobot();
			}
		}
		
		bool doorHit = (handle != null && Raycast(doorCollider));
		
		if (mouseOnDoor != doorHit)
		{
			mouseOnDoor = doorHit;
			
			if (mouseOnDoor)
			{
				OnEnterDoor();
			}
			else
			{
				OnExitDoor();
			}
		}
		
		// Any mouse-down plays the click sound. The robot takes precedence when both are hit.
		// Clicking the door disables this component before the transition starts, which stops
		// further OnGUI calls during the fade.
		if (Event.current.type == EventType.MouseDown)
		{
			AudioPlayer.Blast(clickSound);

			if (hit)
			{
				designerPopup = true;
				GA.API.Design.NewEvent("ShatterdomeClickJaeger");
			}
			else if (doorHit)
			{
				enabled = false;
				GA.API.Design.NewEvent("ShatterdomeClickSimulatorRoom");
				Coroutines.Run(FadeOutAndLoad());
			}
		}
	}

	void OnGUI()
	{
		if (handle != null && handle.progress < 1f) // loading
		{
			// The angle advances only on Repaint because OnGUI runs several times per frame. At
			// 100 degrees per second the icon turns once every 3.6 seconds.
			if (Event.current.type == EventType.Repaint)
				angle += Time.deltaTime * 100f;
			
			Rect r = Master2D.Rectangle("LOADING_ICON");
			GUIUtility.RotateAroundPivot(angle, Math.Center(r));
			GUI.DrawTexture(r, loadIcon);
			// Resets the matrix so the rotation doesn't carry into later GUI drawing.
			GUI.matrix = Matrix4x4.identity;
		}
		else
		{
			if(cheatPopup) 
			{
				ShowCheatPopup();
			}
			
			// Scene hover and clicks are skipped while any popup or the cheat result is up, so
			// clicks don't reach the robot or door behind it.
			if (!designerPopup && !simulatorPopup && !ConfirmationPopup.showingPopup && !cheatResult) // render scene interactions
			{
				DoSceneInteraction();
			}
			
			if (designerPopup)
			{
				ShowDesignerPopup();
			}
			
			ConfirmationPopup.Draw();
			
			if (cheatResult)
			{
				// The cheat is activated on each OnGUI call while the result is shown.
				Cheats.ActivateCheat(unlockedMessageKey);
				ShowCheatResult();
			}
		}
	}

	void LoadJaeger(Hashtable design)
	{
		GameJaegerLoader gjl = Hierarchy.GetComponentWithTag<GameJaegerLoader>("BundleLoader");
		gjl.Load(design);
	}

	/// <summary>
	/// Cuts to the door pan and waits for it to finish, then fades out over 0.3 s. It then removes
	/// the camera rig, loads the next scene additively, and finally destroys the hub and this
	/// object.
	/// </summary>
	IEnumerator FadeOutAndLoad()
	{
		CameraControl cc = cameraControlObject.GetComponent<CameraControl>();
		cc.HardCut(panToDoor);	

		while (panToDoor.panning) 
		{
			yield return null;
		}
		
		yield return FaderOnGUI.FadeOut(0.3f);

		Destroy(cameraControlObject);
		Application.LoadLevelAdditive("MysticalSpace");

		Destroy(shatterdome);
		Destroy(gameObject);
	}
}
