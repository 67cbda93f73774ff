/*
 * Hides the board's renderers until the level is ready. It then sets shaders, localized keys and
 * line textures and finds the WeaponManager by tag. Each frame a ray from the screen centre picks
 * a ButtonHighlight among its own children. A left click sets the next allowed option for that
 * slot. The setup-changed event refreshes slot images and names.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class WeaponSelection : MonoBehaviour
{
    public const float SELECTION_RANGE = 500f;

	public LocalizedTextMesh titleText;
	public LocalizedTextMesh subtitleText;
	public LocalizedTextMesh helpText;
	public List<LocalizedTextMesh> slotNames;

	public Shader fontShader;
	public Color subtitleTextColor;

	private CreateGUITexture guiTexture;

	public LayerMask shootLayer;
	private Camera cam;

	[HideInInspector]
	public ButtonHighlight current;

	private bool busy;
	
	public AudioAsset clickSound;
    public Texture2D lineTexture;

    private WeaponManager manager;

	IEnumerator Start()
	{
		GameEvents.onWeaponSetupChanged.Subscribe(OnWeaponSetupChanged);

		// Disabled so Update, which needs cam and manager, cannot run before setup.
		enabled = false;

		foreach (var r in GetComponentsInChildren<Renderer>())
		{
			r.enabled = false;	
		}

		yield return LevelInitialization.WaitUntilReady();
		
		foreach (var r in GetComponentsInChildren<Renderer>())
		{
			r.enabled = true;	
		}

		manager = Hierarchy.GetComponentWithTag<WeaponManager>("BundleLoader");

		titleText.renderer.material.shader = fontShader;
		subtitleText.renderer.material.shader = fontShader;
		helpText.renderer.material.shader = fontShader;

		subtitleText.key = "POWER_MOVE_SUBTITLE";
		subtitleText.renderer.material.color = subtitleTextColor;

		titleText.key = "POWER_MOVE_TITLE";
		helpText.key = "POWER_MOVE_HELP";

		for (int i = 0; i < slotNames.Count; ++i)
		{
			slotNames[i].renderer.material.shader = fontShader;
			slotNames[i].key = Missions.GetWeaponSlotNameKey(i);
		}

		cam = Camera.main;
		enabled = true;

		foreach (var r in GetComponentsInChildren<Renderer>())
		{
            if (r.material.HasProperty("_LineTex"))
            {
                r.material.SetTexture("_LineTex", lineTexture);
                r.material.SetFloat("_LineScale", 1.75f);
            }

			if (r.material.HasProperty("_Color") && r.GetComponent<ButtonHighlight>() != null)
			{
				var c = r.material.GetColor("_Color");
				c.a = 0.75f;
				r.material.SetColor("_Color", c);
			}

			if (r.material.HasProperty("_TextColor"))
			{
				var c = r.material.GetColor("_TextColor");
				c.a = 0.75f;
				r.material.SetColor("_TextColor", c);
			}

			r.enabled = true;
		}

        OnWeaponSetupChanged();
	}

	private void OnDestroy()
	{
		GameEvents.onWeaponSetupChanged.Unsubscribe(OnWeaponSetupChanged);
	}

	private void OnWeaponSetupChanged()
	{
		// Events arriving before Start finds the manager are ignored; Start calls this itself once
		// setup is done.
		if (manager == null) return;

		foreach (var slot in GetComponentsInChildren<SlotNumber>())
		{
            slot.renderer.material.mainTexture = manager.GetWeaponForSlot(slot.slot).image;

			slot.GetComponentInChildren<Wrapped3DText>().key = Missions.GetWeaponNameKey( manager.GetWeaponForSlot(slot.slot).type );
		}
	}

	private void Update()
	{
		// The ray goes through the screen centre, not the mouse, so the pick follows where the
		// camera points.
		Ray r = cam.ScreenPointToRay(new Vector3(Screen.width / 2, Screen.height / 2, 1));

		RaycastHit hit;
		ButtonHighlight check = null;

		if (Physics.Raycast(r, out hit, SELECTION_RANGE, shootLayer))
		{
			// A hit on a highlight outside this board's children counts as no pick.
			check = hit.collider.gameObject.GetComponent<ButtonHighlight>();
			//lock to this object (re: immediate parent, to Composite slots)
			if ((System.Array.IndexOf(GetComponentsInChildren<ButtonHighlight>(), check)) < 0)
				check = null;
		}


		// Sends exit before enter, and only when the pick changes.
		if (check != current)
		{
			if (current != null)
			{
				current.OnSelectionMouseExit();
			}

			if (check != null)
			{
				check.OnSelectionMouseEnter();
			}

			current = check;
		}

		if (current != null && Input.GetMouseButtonDown(0) && !busy)
		{
            var num = current.GetComponent<SlotNumber>();

            var currentType = manager.GetWeaponForSlot(num.slot).type;

            var options = manager.GetOptionsForSlot(num.slot);
		    
            // Takes the index after the current type, wrapping: with four options and the current
            // one at 3, next is 0. If the current type is absent, next is 0.
            var nextIndex= 0;
            for (int i=0; i < options.Count; ++i)
            {
                if (options[i].type == currentType)
                {
                    nextIndex = (i + 1) % options.Count;
                }
            }
        
            // Saves and reapplies; when the robot update finishes, the setup-changed event
            // refreshes the slot visuals.
            manager.SetWeapon(num.slot, options[nextIndex]);

            AudioPlayer.Blast(clickSound);
		}
	}
}
