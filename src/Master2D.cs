/*
 * A singleton component keeps a dictionary from identifier to Element2D, filled in play mode from
 * every object tagged "Element2D". Static helpers look an element up by identifier and return its
 * rect, style or content, or draw a control at its rect. Each drawing helper saves GUI.matrix,
 * applies the element's own matrix, draws, then restores the saved matrix. Update polls the screen
 * size. On a change, or after Awake or AddElement2D, a coroutine waits one frame, calls
 * OnResolutionChanged on root elements, messages subscribers, then records the new size. A
 * separate set of editor-only static properties find the object tagged "Master2D" on each access.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Orders elements by ascending depth, with nulls last; for example, depths 7, null and 3 sort as
/// 3, 7, null, so SelectionChanged picks the lowest depth.
/// </summary>
class ElementSorter : IComparer<Element2D>
{
    public int Compare(Element2D ae, Element2D be)
    {
        if (ae == null && be == null) return 0;
        if (ae == null) return 1;      // Null is after
        if (be == null) return -1;     // a is before null
        return ae.depth.CompareTo(be.depth);
    }
}

[ExecuteInEditMode]
public class Master2D : MonoBehaviour
{
    /// <summary>
    /// Components that receive an "OnResolutionChanged" message after each layout pass; the list
    /// lives on the singleton, so subscribing needs Awake to have set instance.
    /// </summary>
    List<Component> subscribed = new List<Component>();

    public GUIStyle editorManipulatorStyle;
    public GUIStyle editorSimpleBorderStyle;
    public GUIStyle editorLineStyle;
    public Texture2D editorAnchorIcon;
    public Texture2D editorPivotIcon;
    public Color editorAnchorColor;
    public Color editorPivotColor;
    public bool hideAllElements;
    public GUISkin gameSkin;

    /// <summary>
    /// Written by SelectionChanged and the selection property; it is read only in edit mode.
    /// </summary>
    Element2D editorSelection;
    [HideInInspector]
    public int currentWidth, currentHeight; // used to check resolution against change
    /// <summary>
    /// When true, every button drawn here renders as hovered whatever the mouse position.
    /// </summary>
    public static bool highlight;
    /// <summary>
    /// When true, hover ignores the mouse and no invisible click button is made, so buttons never
    /// report a click.
    /// </summary>
    public static bool disableMouse;

    private ElementSorter elementSorter = new ElementSorter();

	/// <summary>
	/// Stays empty outside play mode, so identifier lookups throw there.
	/// </summary>
	Dictionary<string, Element2D> namesToElement;

    // Singleton
    static Master2D instance = null;

    /// <summary>
    /// Throws while playing, so every static property that goes through this one works only in edit
    /// mode.
    /// </summary>
    public static Master2D getMasterInEditor
    {
        get
        {
            if (!Application.isPlaying)
            {
                Master2D master = GameObject.FindWithTag("Master2D").GetComponent<Master2D>();
                if (master == null)
                {
                    throw new System.Exception("A Master2D object is required to use Element2D objects!");
                }
                else
                {
                    return master;
                }
            }
            else
            {
                throw new System.Exception("getMasterInEditor requires editor mode!");
            }
        }
    }

    /// <summary>
    /// This and the following style, icon and color properties forward to fields on the tagged
    /// master, repeating the tag search on each access.
    /// </summary>
    public static bool hide
    {
        get
        {
            return getMasterInEditor.hideAllElements;
        }
        set
        {
            getMasterInEditor.hideAllElements = value;
        }
    }

    public static Element2D selection
    {
        get
        {
            return getMasterInEditor.editorSelection;
        }
        set
        {
            getMasterInEditor.editorSelection = value;
        }
    }

    public static GUIStyle manipulatorStyle
    {
        get
        {
            return getMasterInEditor.editorManipulatorStyle;
        }
    }

    public static GUIStyle borderStyle
    {
        get
        {
            return getMasterInEditor.editorSimpleBorderStyle;
        }
    }

    public static GUIStyle lineStyle
    {
        get
        {
            return getMasterInEditor.editorLineStyle;
        }
    }

    public static Texture2D anchorIcon
    {
        get
        {
            return getMasterInEditor.editorAnchorIcon;
        }
    }

    public static Color anchorColor
    {
        get
        {
            return getMasterInEditor.editorAnchorColor;
        }
    }

    public static Texture2D pivotIcon
    {
        get
        {
            return getMasterInEditor.editorPivotIcon;
        }
    }

    public static Color pivotColor
    {
        get
        {
            return getMasterInEditor.editorPivotColor;
        }
    }

    public static Rect screenRect
    {
        get
        {
            return new Rect(0.0f, 0.0f, Screen.width, Screen.height);
        }
    }

    /// <summary>
    /// Starts at 1000, so it returns 1000 when no element exists or none is lower; with depths 20
    /// and 5 it returns 5.
    /// </summary>
    public static int GetMinimumDepth()
    {
        int currentDepth = 1000;
        GameObject[] elements = GameObject.FindGameObjectsWithTag("Element2D");
        foreach (GameObject element in elements)
        {
            Element2D e2 = element.GetComponent<Element2D>();
            if (e2 && e2.depth < currentDepth)
            {
                currentDepth = e2.depth;
            }
        }
        return currentDepth;
    }

	//for dynamically generated buttons
	public void AddElement2D(Element2D e2d)
	{
		// A duplicate identifier is logged and dropped, and no layout pass runs for it.
		if (namesToElement.ContainsKey(e2d.identifier))
		{
			Debug.LogError("An element named '" + e2d.identifier + "' already exists, fool! This is probably Pelsalix's fault.");
			return;
		}

		namesToElement.Add(e2d.identifier, e2d);
		// Lays the new element out, together with the others, one frame later.
		OnResolutionChanged();
	}
	
	/// <summary>
	/// The screen size is recorded before anything else, so the first Update sees no change and
	/// starts no extra pass.
	/// </summary>
	void Awake()
    {
		currentWidth = Screen.width;
		currentHeight = Screen.height;
		
        // Singleton
        if (Application.isPlaying && instance != null)
        {
            // In play mode a second master removes its own object before it touches instance or
            // builds a dictionary.
            Destroy(gameObject);
            return;
        }
        instance = this;

		
		namesToElement = new Dictionary<string, Element2D>();
		// Registration happens only in play mode; in edit mode the dictionary stays empty.
		if (Application.isPlaying)
		{
			GameObject[] elements = GameObject.FindGameObjectsWithTag("Element2D");
			
			// This pass only warns; the next loop skips objects that lack the script and registers
			// the rest.
			foreach (GameObject element in elements)
			{
				Element2D e2 = element.GetComponent<Element2D>();
				if (e2 == null)
				{
					Debug.LogWarning(element.name + " has Element2D tag but no Element2D script");
				}
			}
			
			foreach (GameObject element in elements)
			{
				Element2D e2 = element.GetComponent<Element2D>();
                if (e2 == null)
                {
                    continue;
                }
                // The first element found with an identifier wins; later ones are logged with
                // their object as context and stay unregistered.
                if (namesToElement.ContainsKey(e2.identifier))
                {
                    Debug.LogError("Duplicate identifier '" + e2.identifier + "' detected", e2.gameObject);
                }
                else
                {
                    namesToElement.Add(e2.identifier, e2);
                }
		    }
		}

		OnResolutionChanged();
    }

    /// <summary>
    /// List.Add does not check for duplicates, so a component added twice gets two messages per
    /// pass; Remove drops one copy.
    /// </summary>
    public static void SubscribeToResolutionUpdates(Component go)
    {
        instance.subscribed.Add(go);
    }

    public static void UnsubscribeFromResolutionUpdates(Component go)
    {
        instance.subscribed.Remove(go);
    }

	void OnDisable() 
	{
	}
	
	public static int GetColumnCount(string identifier)
	{
        Element2D e2d = instance.GetElement(identifier);
        return e2d.tableSettings.columns;
	}
	
	public static int GetRowCount(string identifier)
	{
        Element2D e2d = instance.GetElement(identifier);
        return e2d.tableSettings.rows;
	}
	
	public static Rect Rectangle(string identifier)
	{
	    Element2D e2d = instance.GetElement(identifier);
		return e2d.rect;
	}

    /// <summary>
    /// Only the position moves; for example, rect (10, 20, 100, 50) with offset (5, -5) gives (15,
    /// 15, 100, 50).
    /// </summary>
    public static Rect Rectangle(string identifier, Vector2 offset)
    {
        Rect r = Rectangle(identifier);
        r.x += offset.x;
        r.y += offset.y;
        return r;
    }
	
	public static Rect Rectangle(string identifier, int column, int row)
	{
        Element2D e2d = instance.GetElement(identifier);
        return e2d.tableSettings.GetRect(e2d.rect, column, row);
	}

    public static Rect Rectangle(string identifier, int column, int row, Vector2 offset)
    {
        Rect r = Rectangle(identifier, column, row);
        r.x += offset.x;
        r.y += offset.y;
        return r;
    }
	
	public static Rect RectangleRow(string identifier, int row)
	{
	    Element2D e2d = instance.GetElement(identifier);
        return e2d.tableSettings.GetRectRow(e2d.rect, row);
	}
	
	public static Rect RectangleColumn(string identifier, int col)
	{
        Element2D e2d = instance.GetElement(identifier);
        return e2d.tableSettings.GetRectColumn(e2d.rect, col);
	}
	
	/// <summary>
	/// Normalizes both index pairs, then joins the top-left cell with the bottom-right cell into
	/// one rect that covers every cell between them.
	/// </summary>
	public static Rect RectangleStretch(string identifier, int rowa, int rowb, int cola, int colb)
	{
	    // ensure rowa is left-most and rowb is right-most
	    if (rowa > rowb)
		{
		    // Swap without a temporary: with rowa 3 and rowb 1 the steps give rowa 2, then rowb 3,
		    // then rowa 1.
		    rowa = rowa ^ rowb;
		    rowb = rowa ^ rowb;
		    rowa = rowa ^ rowb;
		}

		// ensure cola is upper-most and colb is bottom-most
		if (cola > colb)
		{
		    cola = cola ^ colb;
    		colb = cola ^ colb;
    		cola = cola ^ colb;
		}
		
		Element2D e2d = instance.GetElement(identifier);
        Rect recA = e2d.tableSettings.GetRect(e2d.rect, cola, rowa);
        Rect recB = e2d.tableSettings.GetRect(e2d.rect, colb, rowb);

        // Keeping recA's min corner and taking recB's max corner stretches the first cell across
        // the whole block.
        recA.xMax = recB.xMax;
        recA.yMax = recB.yMax;
		return recA;
	}

	/// <summary>
	/// Later Rectangle and drawing calls for this identifier read the new rect.
	/// </summary>
	public static void SetRectangle(string identifier, Rect r)
	{
        instance.GetElement(identifier).rect = r;
	}
	
	public static Rect ScaledRectangle(string identifier, Vector2 scale)
	{
        Element2D e2d = instance.GetElement(identifier);
        Rect r = e2d.rect;
		return e2d.aspectSettings.ScaleAroundAnchor(r, scale);
	}
	
	/// <summary>
	/// Grows the rect just enough to fit the content plus the style's borders. For example, with a
	/// width of 100 and a wanted width of 150 the x scale is 1.5; a wanted width of 80 clamps to
	/// 1.0, so the rect never shrinks.
	/// </summary>
	public static Rect ScaledRectangle(string identifier, GUIStyle s, GUIContent c)
	{
        Element2D e2d = instance.GetElement(identifier);
        Rect r = e2d.rect;
		Vector2 desiredSize = s.CalcSize(c);
		desiredSize.x += s.border.left + s.border.right;
		desiredSize.y += s.border.top + s.border.bottom;
		Vector2 scale = new Vector2(Mathf.Max(1.0f, desiredSize.x / r.width), 
                                    Mathf.Max(1.0f, desiredSize.y / r.height));
		return e2d.aspectSettings.ScaleAroundAnchor(r, scale);
	}

	public static GUIContent Content(string identifier)
	{
	    Element2D e2d = instance.GetElement(identifier);
        return e2d.content;
	}

	/// <summary>
	/// The previous GUI.matrix is not restored here, so the caller must save and restore it.
	/// </summary>
	public static void ApplyGUIMatrix(string identifier)
	{
	    Element2D e2d = instance.GetElement(identifier);
        e2d.SetGUIMatrix();
	}

	public static void ApplyGUIMatrix(string identifier, float scaleOnHover, float scaleTime)
	{
        Element2D e2d = instance.GetElement(identifier);
		e2d.SetGUIMatrix(scaleOnHover, scaleTime);
	}

	/// <summary>
	/// Uses the master's gameSkin if set, otherwise the current GUI.skin. Style types not listed
	/// leave the result null, and Button, RepeatButton and Box then fall back to defaults.
	/// </summary>
	private static GUIStyle StyleImpl(Master2D src, Element2D elem)
	{
		GUIStyle style = null;
		GUISkin skin = src.gameSkin ?? GUI.skin;
		if (elem.style == StyleType.identifier)
		{
			// The identifier type needs a custom style in the skin with the same name as the
			// element's identifier.
			style = skin.FindStyle(elem.identifier);
			if (style == null)
			{
				throw new System.Exception("element '" + elem.name + "' uses style type 'identifier', but the master does not have a style defined for " + elem.identifier);
			}
		}
		else
		{
			switch (elem.style)
			{
				case StyleType.none: style = GUIStyle.none;	break;
				case StyleType.button: style = skin.button; break;
				case StyleType.box: style = skin.box; break;
				case StyleType.label: style = skin.label; break;
				case StyleType.textField: style = skin.textField; break;
				case StyleType.textArea: style = skin.textArea; break;
				case StyleType.toggle: style = skin.toggle; break;
			}
		}
		return style;
	}

	public static GUIStyle StyleEditor(Element2D elem)
	{
		return StyleImpl(getMasterInEditor, elem);
	}

	public static GUIStyle Style(string identifier)
	{
        Element2D elem = instance.GetElement(identifier);
		return StyleImpl(instance, elem);
	}

    /// <summary>
    /// Takes the cell style from the table settings and ignores the skin.
    /// </summary>
    public static GUIStyle Style(string identifier, int column, int row)
    {
        Element2D e2d = instance.GetElement(identifier);
        return e2d.tableSettings.GetSyle(column, row);
    }

    /// <summary>
    /// Every identifier-based helper goes through here, so an unknown identifier throws with that
    /// identifier in the message.
    /// </summary>
    private Element2D GetElement(string identifier)
    {
        Element2D e2d = null;
        bool foundDict = instance.namesToElement.TryGetValue(identifier, out e2d);
        if (!foundDict)
        {
            throw new System.Exception("GUI Element '" + identifier  + "' not found");
        }

        return e2d;
    }

	/// <summary>
	/// Lets callers test an identifier before using the helpers that throw.
	/// </summary>
	public static bool HasElement2D(string identifier)
	{
		return instance.namesToElement.ContainsKey(identifier);
	}

    public static Element2D GetElement2D(string identifier)
    {
        return instance.GetElement(identifier);
    }

	public static bool Button(string identifier)
	{
		// Passing -1 for both values selects the plain matrix path, since hover scaling needs both
		// values above zero.
		return Button(identifier, -1.0f, -1.0f);
	}

    public static bool Button(string identifier, float scale, float time)
    {
        Element2D elem = instance.GetElement(identifier);
        return Button(identifier, StyleImpl(instance, elem), elem.content, scale, time);
    }

	public static bool Button(string identifier, GUIStyle style, float scale, float time)
	{
        Element2D elem = instance.GetElement(identifier);
		return Button(identifier, style, elem.content, scale, time);
	}
	
	public static bool Button(string identifier, GUIContent content, float scale, float time)
	{
        Element2D elem = instance.GetElement(identifier);
		return Button(identifier, StyleImpl(instance, elem), content, scale, time);
	}
	
	/// <summary>
	/// The same element rect serves as both the drawn area and the click area. GUI.matrix is
	/// restored afterwards so later GUI calls are not transformed.
	/// </summary>
	public static bool Button(string identifier, GUIStyle style, GUIContent content, float scale, float time)
	{
        Element2D elem = instance.GetElement(identifier);
		
		Matrix4x4 originalMatrix = GUI.matrix;
		// Hover scaling applies only when both scale and time are positive; otherwise the
		// element's plain matrix is used.
		if (scale > 0.0f && time > 0.0f)
		{
            elem.SetGUIMatrix(scale, time);
		}
		else
		{
            elem.SetGUIMatrix();
		}
		
		bool result;
        if (style != null)
            result = ButtonWithStyle(elem.rect, elem.rect, style, content, highlight);
        else
            result = ButtonWithStyle(elem.rect, elem.rect, GUI.skin.button, content, highlight);
		
		GUI.matrix = originalMatrix;
		
		return result;
	}

	public static bool RepeatButton(string identifier)
	{
		return RepeatButton(identifier, -1.0f, -1.0f);
	}

    public static bool RepeatButton(string identifier, float scale, float time)
    {
        Element2D elem = instance.GetElement(identifier);
        return RepeatButton(identifier, StyleImpl(instance, elem), elem.content, scale, time);
    }

	public static bool RepeatButton(string identifier, GUIStyle style, float scale, float time)
	{
        Element2D elem = instance.GetElement(identifier);
		return RepeatButton(identifier, style, elem.content, scale, time);
	}
	
	public static bool RepeatButton(string identifier, GUIContent content, float scale, float time)
	{
        Element2D elem = instance.GetElement(identifier);
		return RepeatButton(identifier, StyleImpl(instance, elem), content, scale, time);
	}
	
	/// <summary>
	/// Mirrors Button but uses GUI.RepeatButton, which reports true on each event while the button
	/// is held.
	/// </summary>
	public static bool RepeatButton(string identifier, GUIStyle style, GUIContent content, float scale, float time)
	{
		Element2D elem = instance.GetElement(identifier);
		
		Matrix4x4 originalMatrix = GUI.matrix;
		if (scale > 0.0f && time > 0.0f)
		{
            elem.SetGUIMatrix(scale, time);
		}
		else
		{
            elem.SetGUIMatrix();
		}

        bool result; 
        if (style != null)
            result = RepeatButtonWithStyle(elem.rect, elem.rect, style, content, highlight);
        else
            result = RepeatButtonWithStyle(elem.rect, elem.rect, GUI.skin.button, content, highlight);
				
		GUI.matrix = originalMatrix;
		
		return result;
	}

	/// <summary>
	/// With a null style the default box style draws the content.
	/// </summary>
	public static void Box(string identifier)
	{
        Element2D elem = instance.GetElement(identifier);
        GUIStyle style = StyleImpl(instance, elem);
		Matrix4x4 originalMatrix = GUI.matrix;
        elem.SetGUIMatrix();
        if (style != null)
            GUI.Box(elem.rect, elem.content, style);
        else
            GUI.Box(elem.rect, elem.content);
		GUI.matrix = originalMatrix;
	}

	/// <summary>
	/// Draws nothing when the content has no image.
	/// </summary>
	public static void Image(string identifier)
	{
		Element2D elem = instance.GetElement(identifier);
		Matrix4x4 originalMatrix = GUI.matrix;
		elem.SetGUIMatrix();
		if (elem.content.image != null)
			GUI.DrawTexture(elem.rect, elem.content.image);
		GUI.matrix = originalMatrix;
	}

    /// <summary>
    /// Checks the rect first, then samples the content image or, failing that, the style's normal
    /// background through Imaging.ReadTexture. For example, with threshold 0.5 an alpha of 0.6
    /// returns true; with no texture it returns false.
    /// </summary>
    public static bool OnPixelPerfectMouseOver(string identifier, float threshold)
    {
        Element2D elem = instance.GetElement(identifier);

        Vector2 mousePosition = Event.current.mousePosition;
        if (elem.rect.Contains(mousePosition))
        {
            Texture2D toRead = null;
            if (elem.content.image != null)
            {
                toRead = (Texture2D)elem.content.image;
            }
            else
            {
                GUIStyle style = StyleImpl(instance, elem);
                if (style != null && style.normal.background != null)
                {
                    toRead = style.normal.background;
                }
            }

            if (toRead != null)
            {
                return Imaging.ReadTexture(mousePosition, elem.rect, toRead).a > threshold;
            }
        }

        return false;
    }


	/// <summary>
	/// Draws a single black copy offset by (1, 1) under the text.
	/// </summary>
	public static void TextWithOutline(Rect r, string text, GUIStyle style)
	{
		TextWithOutline(r, text, style, Color.black, new Vector2[] { new Vector2(1.0f, 1.0f) });
	}

	/// <summary>
	/// Draws the background once with empty text, then clears it so the shadow copies don't repaint
	/// it. Each offset copy is drawn in dropColor, and the text is drawn last in the original
	/// color. The passed style is shared, so its textColor, background and contentOffset are put
	/// back afterwards. Four offsets such as (1,0), (-1,0), (0,1) and (0,-1) give an outline.
	/// </summary>
	public static void TextWithOutline(Rect r, string text, GUIStyle style, Color dropColor, params Vector2[] offset)
	{
		Color temp = style.normal.textColor;
		Texture2D original = style.normal.background;
		GUI.Label(r, string.Empty, style);
		style.normal.background = null;
		
		style.normal.textColor = dropColor;
		for (int i = 0; i < offset.Length; ++i)
		{
			style.contentOffset += offset[i];
			GUI.Label(r, text, style);
			style.contentOffset -= offset[i];
		}
		
		style.normal.textColor = temp;
		GUI.Label(r, text, style);
		style.normal.background = original;
	}

	public static void TextWithDropShadow(Rect r, string text, GUIStyle style, Color dropColor, Vector2 offset)
	{
		TextWithOutline(r, text, style, dropColor, new Vector2[] { offset });
	}
	/// <summary>
	/// Draws under the element's matrix and then restores the previous one.
	/// </summary>
	public static void TextWithDropShadow(string identifier, string text, GUIStyle style, Color dropColor, Vector2 offset)
	{
		Element2D elem = instance.GetElement(identifier);
		Matrix4x4 originalMatrix = GUI.matrix;
		elem.SetGUIMatrix();
		TextWithOutline(elem.rect, text, style, dropColor, new Vector2[] { offset });
		GUI.matrix = originalMatrix;
	}
	
	public static void TextWithDropShadow(string identifier, string text, Color dropColor, Vector2 offset)
	{
		Element2D elem = instance.GetElement(identifier);
		Matrix4x4 originalMatrix = GUI.matrix;
		elem.SetGUIMatrix();
		TextWithOutline(elem.rect, text, StyleImpl(instance, elem), dropColor, new Vector2[] { offset });
		GUI.matrix = originalMatrix;
	}

    /// <summary>
    /// On Repaint it draws the art with hover and pressed states worked out by hand and returns
    /// false; on other events an invisible button over the click rect detects the click. The hover
    /// test groups as (inside &amp;&amp; !disableMouse) || forceHover, so forced hover wins, and
    /// holding the left mouse button anywhere then draws it pressed.
    /// </summary>
    static bool ButtonWithStyle(Rect art, Rect click, GUIStyle t, GUIContent content, bool forceHover)
    {
        if (Event.current.type == EventType.Repaint)
        {
            bool isHover = click.Contains(Event.current.mousePosition) && !disableMouse || forceHover;
            bool isDown = isHover && Input.GetMouseButton(0);
            t.Draw(art, content, isHover, isDown, false, false);
            return false;
        }
        if(!disableMouse)
            return GUI.Button(click, string.Empty, GUIStyle.none);
        return false;
    }

	/// <summary>
	/// Uses one rect for both drawing and clicking, and takes hover forcing from highlight.
	/// </summary>
	public static bool ButtonWithStyle(Rect art, GUIStyle t, GUIContent content)
    {
        return ButtonWithStyle(art, art, t, content, highlight);
    }

    /// <summary>
    /// Same flow as ButtonWithStyle, but the click test uses GUI.RepeatButton.
    /// </summary>
    static bool RepeatButtonWithStyle(Rect art, Rect click, GUIStyle t, GUIContent content, bool forceHover)
    {
        if (Event.current.type == EventType.Repaint)
        {
            bool isHover = click.Contains(Event.current.mousePosition) && !disableMouse || forceHover;
            bool isDown = isHover && Input.GetMouseButton(0);
            t.Draw(art, content, isHover, isDown, false, false);
            return false;
        }
        if(!disableMouse)
            return GUI.RepeatButton(click, string.Empty, GUIStyle.none);
        return false;
    }

	public static void UpdateSelection()
	{
        SelectionChanged();
	}
	
	/// <summary>
	/// Collects tagged elements that report wasClicked and are not position-locked, then selects
	/// the lowest depth or clears the selection. For example, clicked depths 3 and 7 select depth
	/// 3. It goes through getMasterInEditor, so it works only in edit mode.
	/// </summary>
	public static void SelectionChanged()
    {
		List<Element2D> clickedElements = new List<Element2D>();
		
		GameObject[] elements = GameObject.FindGameObjectsWithTag("Element2D");
		foreach (GameObject element in elements)
		{
			Element2D e2 = element.GetComponent<Element2D>();
			if (e2.wasClicked && !e2.lockPosition)
			{
				clickedElements.Add(e2);
			}
		}
		
		clickedElements.Sort(getMasterInEditor.elementSorter);
		
		if (clickedElements.Count > 0)
		{
            getMasterInEditor.editorSelection = clickedElements[0];
		}
		else
		{
            getMasterInEditor.editorSelection = null;
		}
	}
	
	public void OnResolutionChanged()
	{
		// Each call starts its own coroutine, so several calls within a frame give several passes.
		StartCoroutine(_OnResolutionChanged());
	}

    IEnumerator _OnResolutionChanged()
    {
        // Waits one frame before doing the layout pass.
        yield return null;
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Element2D");
        foreach (GameObject go in gos)
        {
            Element2D e2d = go.GetComponent<Element2D>();
            if (e2d == null)
                continue;
            // Only root elements are called; an element whose parent is tagged "Element2D" is
            // skipped here.
            if (e2d.transform.parent == null || 
                e2d.transform.parent.tag != "Element2D")
            {
                e2d.OnResolutionChanged(currentWidth, currentHeight);
            }
        }

        foreach (Component co in subscribed)
        {
            // Destroyed components fail this test and are skipped but stay in the list.
            if (co)
                co.SendMessage("OnResolutionChanged");
        }
		
		// Recording the size only after the notifications keeps Update seeing the change until the
		// pass has run.
		currentWidth = Screen.width;
        currentHeight = Screen.height;
    }
	
	void Update()
	{
        // Compares against the last processed size on every frame.
        if (currentWidth != Screen.width ||
            currentHeight != Screen.height)
		{
           OnResolutionChanged();
        }
	}
}
