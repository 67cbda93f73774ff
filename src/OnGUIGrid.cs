/*
 * Draws a strip of item cells from a Master2D table element and scrolls it sideways one cell at a
 * time. InitGrid must run before items are added, because it clears the item list. SetGridSettings
 * then widens the table to one column per item and puts a clone table just to its right, so the
 * strip can wrap around. Draw takes hover and clicks for each cell, shows the active cell and
 * drives the ScrollLeft and ScrollRight coroutines from the arrow icons. Those coroutines keep the
 * clone on the side the strip has uncovered, and ResetPositions snaps both back once a full strip
 * width has passed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OnGUIGrid : OnGUIElement {
	public int gridColumns = 4;
	public int gridRows = 4;
	public bool showLabels = true;
	public EasingType scrollEasing = EasingType.easeInOutMild;
	public AudioAsset hoverSound;
	public AudioAsset clickSound;
	public float iconScale = .92f;
	public float tagIconScale = 1;
	
	public string cloneElementId;
	public string gridAreaElementId;
	public GUIStyleAsset labelsStyle;
	public Texture2D leftArrowIcon;
	public string leftIconElementId;
	public Texture2D rightArrowIcon;
	public string rightIconElementId;
	
	public Texture2D activeCellBackground;
	public Texture2D normalCellBackground;
	public Texture2D hoverCellBackground;

	public Vector2 iconOffset;

	public GridItem currentItem {
		get {
			return _currentItem;
		}
	}
  public int itemsCount{
    get { return items.Count; }
  }
	
	/// <summary>
	/// Length in seconds of one single-cell scroll step in ScrollLeft and ScrollRight.
	/// </summary>
	private float scrollAnimDuration = .2f;
	protected GridItem _currentItem;
	protected int pages;
	public int currentPage;
	/// <summary>
	/// Column and row of the active cell inside the visible grid, not an item index.
	/// </summary>
	public int activeX,activeY;
	private int highlightItem;
	private Texture2D cellBackground;
	/// <summary>
	/// Cell last hovered, used to play the hover sound only when the hovered cell changes; it
	/// starts at (-1,-1) so the first hover always plays.
	/// </summary>
	private Vector2 lastHoverItem = new Vector2(-1,-1);
	private float clickTime;
	private float lastPageChange;
	private bool highlight;
	/// <summary>
	/// Column count before SetGridSettings widens the table. Draw shows the clone and the arrows
	/// only once the item count has pushed gridColumns above it.
	/// </summary>
	private int initColumns;
	private bool scrolling;
	/// <summary>
	/// Horizontal gap in pixels between cells; cell width plus this gap gives the cell pitch.
	/// </summary>
	private float shrinkCellPixels;
	private bool hoverLeft;
	private bool hoverRight;
	private Material _hoverMat;
	protected List<GridItem> items = new List<GridItem>();
	
	/// <summary>
	/// Built once on first use. Its shader doubles the texture colour with alpha blending, so a
	/// hovered arrow drawn with it looks brighter.
	/// </summary>
	private Material hoverMat{
		get {
			if(_hoverMat == null){
				_hoverMat = new Material("\n" +
				                         "Shader \"Hidden/Hover2\" \n" +
				                         "{\n" +
				                         "	Properties { _MainTex (\"Tex\", 	2D)	= \"white\"	{} }\n" +
				                         "	SubShader \n" +
				                         "	{ \n" +
				                         "		Blend SrcAlpha OneMinusSrcAlpha\n" +
				                         "		Pass\n" +
				                         "		{\n" +
				                         "			SetTexture [_MainTex] { combine texture DOUBLE }\n" +
				                         "		}\n" +
				                         "	}\n" +
				                         "}");
			}
			return _hoverMat;
		}
	}
	
	/// <summary>
	/// Initializes the grid.
	/// Should be called after all the items have been added.
	/// </summary>
	public void InitGrid() {
		Element2D e = Master2D.GetElement2D(elementId);
		shrinkCellPixels = e.tableSettings.shrinkCellPixels.x;
		e.tableSettings.UpdateArrays();
		// Any items added before this call are discarded here.
		items.Clear();
		Element2D clone = Master2D.GetElement2D(cloneElementId);
		clone.tableSettings.UpdateArrays();
		initColumns = gridColumns;
	}
	
	/// <summary>
	/// Sets the grid settings.
	/// </summary>
	protected void SetGridSettings() {
		Rect cellRect = Master2D.Rectangle(elementId, 0, 0);
		Rect grid = Master2D.Rectangle(elementId);
		// The strip is one cell pitch wide for each item; for example, 100 px cells with a 4 px
		// gap and 6 items give 624 px.
		grid.width = (cellRect.width + shrinkCellPixels) * itemsCount;
		Master2D.SetRectangle(elementId, grid);
		Element2D element = Master2D.GetElement2D(elementId);
		element.tableSettings.columns = itemsCount;
		gridColumns = itemsCount;
		element.tableSettings.UpdateArrays();
		Rect newRect = grid;
		newRect.x = grid.x + grid.width;
		newRect.y = grid.y;
		// The clone table starts where the strip ends, so during scrolling it can fill the gap on
		// either side.
		Master2D.SetRectangle(cloneElementId, newRect);
		Element2D eClone = Master2D.GetElement2D(cloneElementId);
		eClone.tableSettings.columns = itemsCount;
		eClone.tableSettings.UpdateArrays();
		// Because gridColumns now equals the item count, this gives ceil(1 / gridRows); for
		// example, one row gives one page.
		pages = (int)Mathf.Ceil(( (float)itemsCount/(gridColumns*gridRows)));
		ResetPositions();
	}

	/// <summary>
	/// Draw the grid.
	/// </summary>
	public override void Draw () {
		GUI.depth = guiDepth;
		Color c = GUI.color;
		Color startColor = c;
		c.a = alpha;
		GUI.color = c;
		GUIUtility.ScaleAroundPivot(new Vector2(scale,scale), Math.Center(Master2D.Rectangle(elementId)));
		GUIUtility.RotateAroundPivot(rotation, Math.Center(Master2D.Rectangle(elementId)));
		for(int y = 0; y < gridRows; y++) {
			for (int x = 0; x < gridColumns; x++) {
				// Row-major index with a page offset; for example, 4 columns, 2 rows, page 1, x=2,
				// y=1 gives 4 + 2 + 8 = 14.
				int itemIndex = (y * gridColumns) + x + (currentPage * (gridColumns * gridRows));
				if (itemIndex < items.Count) {
					cellBackground = normalCellBackground;
					labelsStyle.guiStyle.normal = labelsStyle.guiStyle.onNormal;
					// A highlight requested by HighlightItem is applied only when Draw reaches
					// that item's cell, and then it is cleared so it happens once.
					if(itemIndex == highlightItem && highlight){
						activeX = x;
						activeY = y;
						_currentItem = items[highlightItem];
						highlight = false;
					}
					
					Rect cellRect = Master2D.Rectangle(elementId, x, y);
					Rect cloneRect = Master2D.Rectangle(cloneElementId, x, y);
					Rect gridRect = Master2D.Rectangle(gridAreaElementId);
					if(gridRect.Contains(TextUtils.guiMousePos)) {
						// A clone cell takes hover only when the strip is at least as wide as the
						// visible area, that is, when the clone can actually show on screen.
						if(cellRect.Contains(TextUtils.guiMousePos) || (cloneRect.Contains(TextUtils.guiMousePos) && rect.width >= Master2D.Rectangle(gridAreaElementId).width)) {
							Vector2 itemPos = new Vector2(x, y);
							if(lastHoverItem != itemPos) {
								AudioPlayer.Blast(hoverSound);
							}
							lastHoverItem = itemPos;
							cellBackground = hoverCellBackground;
							labelsStyle.guiStyle.normal = labelsStyle.guiStyle.onHover;
							// coolClick enforces a 0.25 s gap between clicks, and Use consumes the
							// event so later GUI code does not also react to this click.
							if(Event.current.type == EventType.MouseDown && coolClick()) {
								Event.current.Use();
								clickTime = Time.time;
								AudioPlayer.Blast(clickSound);
								OnGridItemSelect(x, y, currentPage);
							}
						}
					}
					
					// The active background follows the stored cell coordinates, so after a scroll
					// it marks whatever item now sits in that cell.
					if(x == activeX && y == activeY && currentItem != null) {
						cellBackground = activeCellBackground;
						labelsStyle.guiStyle.normal = labelsStyle.guiStyle.onHover;
					}
					
					// Cells are drawn only when they fit inside the visible area; the 3 px and 2
					// px margins absorb the cell spacing and rounding.
					if(cellRect.x + 3 >= gridRect.x && cellRect.xMax - 2 <= gridRect.x + gridRect.width) {
						GUI.DrawTexture(Master2D.Rectangle(elementId, x, y), cellBackground);
						DrawItem(elementId, x, y, itemIndex);
					}
					if (initColumns < gridColumns) {
						if(cloneRect.x + 2 >= gridRect.x && cloneRect.xMax - 2 <= gridRect.x + gridRect.width) {
							GUI.DrawTexture(cloneRect, cellBackground);
							DrawItem(cloneElementId, x, y, itemIndex);
						}
						if(leftArrowIcon != null){
							Rect leftIconRect = Master2D.Rectangle(leftIconElementId);
							if(leftIconRect.Contains(TextUtils.guiMousePos)){
								if(!hoverLeft){
									AudioPlayer.Blast(hoverSound);
								}
								hoverLeft = true;
								// GetMouseButton polls a held button, so holding it down repeats
								// the scroll once the cooldown has passed and the previous step
								// has finished.
								if(Input.GetMouseButton(0) && coolClick() && !scrolling){
									AudioPlayer.Blast(clickSound);
									StopCoroutine("ScrollLeft");
									// Started by name so that StopCoroutine with the same string
									// can stop it.
									StartCoroutine("ScrollLeft");
								}
								Graphics.DrawTexture(leftIconRect, leftArrowIcon, hoverMat);
							} else {
								hoverLeft = false;
								GUI.DrawTexture(leftIconRect, leftArrowIcon);
							}
						}
						if(rightArrowIcon != null){
							Rect rightIconRect = Master2D.Rectangle(rightIconElementId);
							if(rightIconRect.Contains(TextUtils.guiMousePos)){
								if(!hoverRight){
									AudioPlayer.Blast(hoverSound);
								}
								hoverRight = true;
								if(Input.GetMouseButton(0) && coolClick() && !scrolling){
									AudioPlayer.Blast(clickSound);
									StopCoroutine("ScrollRight");
									StartCoroutine("ScrollRight");
								}
								Graphics.DrawTexture(rightIconRect, rightArrowIcon, hoverMat);
							} else {
								hoverRight = false;
								GUI.DrawTexture(rightIconRect, rightArrowIcon);
							}
						}
					}
				}
			}
		}
		GUI.color = startColor;
	}
	
	/// <summary>
	/// Scroll the grid to the left...
	/// what else.
	/// </summary>
	private System.Collections.IEnumerator ScrollLeft() {
		// Scrolling moves the whole grid by one cell pitch; the visible area's x is the home
		// position used for wrapping.
		float initXPos = Master2D.Rectangle(gridAreaElementId).x;
		scrolling = true;
		Timer t = new Timer(scrollAnimDuration);
		// Moving the strip right by one pitch brings the item to the left of the view into sight.
		Vector2 initPos = position;
		float w = Master2D.Rectangle(elementId, 0, 0).width + shrinkCellPixels; // matches the cell pitch
		Vector2 finalPos = new Vector2(initPos.x + w, initPos.y);
		float gridWidth = Master2D.Rectangle(elementId).width;
		Rect cloneRect = Master2D.Rectangle(cloneElementId);
		
		while(t){
			Vector2 pos = Vector2.Lerp(initPos, finalPos, EaseValue(scrollEasing, t.progress));
			SetPosition(pos);
			
			// While the strip's left edge is at or right of the home x, the clone sits one strip
			// width to its left to fill the uncovered gap. For example, with home 0, width 624 and
			// strip at 104, the clone goes to -520.
			if(position.x >= initXPos) {
				cloneRect.x = pos.x - gridWidth;
			} else {
				cloneRect.x = pos.x + gridWidth;
			}
			Master2D.SetRectangle(cloneElementId, cloneRect);
			yield return null;
		}
		
		SetPosition(finalPos);

		if(position.x >= initXPos) {
			cloneRect.x = position.x - gridWidth;
		} else {
			cloneRect.x = position.x + gridWidth;
		}
		Master2D.SetRectangle(cloneElementId, cloneRect);
		
		// Once the strip has moved a full width right, the clone covers the home position, showing
		// the same items; swapping both back therefore looks identical on screen.
		if(position.x >= initXPos + gridWidth) {
			ResetPositions();
		}
		scrolling = false;
	}

	/// <summary>
	/// Scroll the grid to the right... 
	/// what else.
	/// </summary>
	private System.Collections.IEnumerator ScrollRight() {
		float initXPos = Master2D.Rectangle(gridAreaElementId).x;
		scrolling = true;
		Timer t = new Timer(scrollAnimDuration);
		Vector2 initPos = position;
		float w = Master2D.Rectangle(elementId, 0, 0).width + shrinkCellPixels; // matches the cell pitch
		// Mirror of ScrollLeft: the strip moves left one pitch, and the clone trails to its right
		// while the strip is at or left of home.
		Vector2 finalPos = new Vector2(initPos.x - w, initPos.y);
		float gridWidth = Master2D.Rectangle(elementId).width;
		Rect cloneRect = Master2D.Rectangle(cloneElementId);
		
		while(t){
			Vector2 pos = Vector2.Lerp(initPos, finalPos, EaseValue(scrollEasing, t.progress));
			SetPosition(pos);
			if(position.x <= initXPos) {
				cloneRect.x = pos.x + gridWidth;
			} else {
				cloneRect.x = pos.x - gridWidth;
			}
			Master2D.SetRectangle(cloneElementId, cloneRect);
			yield return null;
		}
		
		SetPosition(finalPos);

		if(position.x <= initXPos) {
			cloneRect.x = position.x + gridWidth;
		} else {
			cloneRect.x = position.x - gridWidth;
		}
		Master2D.SetRectangle(cloneElementId, cloneRect);
		
		// With home 0 and width 624, a strip at -624 puts the clone at 0, which triggers the reset
		// back to strip 0 and clone 624.
		if(cloneRect.x <= initXPos) {
			ResetPositions();
		}
		scrolling = false;
	}

	/// <summary>
	/// Resets the positions of the cells.
	/// </summary>
	private void ResetPositions() {
		// Puts the strip back at the visible area's x and the clone directly after it.
		float xPos = Master2D.Rectangle(gridAreaElementId).x;
		Rect cloneRect = Master2D.Rectangle(cloneElementId);
		SetPosition(new Vector2(xPos, position.y));
		cloneRect.x = position.x + rect.width;
		Master2D.SetRectangle(cloneElementId, cloneRect);
	}
	
	/// <summary>
	/// The cooldown timer is shared by cell clicks and arrow clicks, and passing the check resets
	/// it.
	/// </summary>
	private bool coolClick() {
		if(Time.time - clickTime > .25f) {
			clickTime = Time.time;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Draws the item using the coordinates of the element.
	/// Should be overridden to add functionality.
	/// </summary>
	/// <param name="element">Element.</param>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	public virtual void DrawItem(string element, int x, int y, int i) {
		if(i < items.Count) {
			if(items[i].icon != null) {
				// With labels shown, the icon is shrunk to 85% so the label has room; otherwise
				// iconScale applies. It stays anchored at the cell's top-left corner plus
				// iconOffset.
				Rect rect = Master2D.Rectangle(element, x, y);
				if(showLabels){
					rect.height *= .85f;
					rect.width *= .85f;
				}
				else {
					rect.height *= iconScale;
					rect.width*= iconScale;
				}
				rect.x = Master2D.Rectangle(element, x, y).x;
				rect.y = Master2D.Rectangle(element, x, y).y;
				rect.x += iconOffset.x;
				rect.y += iconOffset.y;
				GUI.DrawTexture(rect, items[i].icon);
				Texture2D tag = items[i].tagIcon;
				if(tag != null) {
					float tagWidth = tag.width * tagIconScale;
					float tagHeight = tag.height * tagIconScale;
					// The tag is drawn at its texture size times tagIconScale and sits in the
					// icon's bottom-right corner; for example, a 32x32 tag at scale 1 starts 32 px
					// left of and above the icon's corner.
					Rect tagRect = new Rect(rect.xMax - tagWidth, rect.yMax - tagHeight, tagWidth, tagHeight); 
					GUI.DrawTexture(tagRect, tag);
				}
			}
			if(showLabels){
				Rect rect = Master2D.Rectangle(element, x, y);
				rect.width *= .9f;
				ButtonUtils.Label(rect, items[i].nameKey, labelsStyle.guiStyle, scale, alpha, rotation);
			} else if (items[i].icon == null && items[i].nameKey != null) {
				Rect rect = Master2D.Rectangle(element, x, y);
				rect.width *= .9f;
				rect.center = Master2D.Rectangle(element, x, y).center;
				ButtonUtils.Label(rect, items[i].nameKey, labelsStyle.guiStyle, scale, alpha, rotation);
			}
		}
	}

	/// <summary>
	/// Raises the grid item select event.
	/// Should be overridden.
	/// </summary>
	/// <param name="x">The x coordinate.</param>
	/// <param name="y">The y coordinate.</param>
	/// <param name="page">Page.</param>
	public virtual void OnGridItemSelect(int x, int y, int page) {
		// The cell coordinates are stored even when they point past the last item; currentItem
		// changes only for an existing item.
		activeX = x;
		activeY = y;
		int itemIndex = (y * gridColumns) + x + (page * (gridColumns * gridRows));
		if (itemIndex < items.Count) {
			_currentItem = items[itemIndex];
		}
	}

	/// <summary>
	/// Highlights the givem item.
	/// </summary>
	/// <param name="i">Item index.</param>
	public void HighlightItem(int i) {
		// The selection is only marked here; Draw applies it when it reaches that item's cell.
		if(i < items.Count) {
			highlightItem = i;
			highlight = true;
		}
	}
	
	/// <summary>
	/// Adds the given item to the grid.
	/// </summary>
	/// <param name="gridItem">Grid item.</param>
	public void AddItem(GridItem gridItem) {
		items.Add(gridItem);
	}
}
