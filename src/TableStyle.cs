using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class TableStyle
{
	public static TableStyle defaultStyle = new TableStyle();
	
	public Texture2D background;
	/// <summary>
	/// Alpha 0 by default, so a default style adds nothing in the colour blend below.
	/// </summary>
	public Color textColor = new Color(1.0f,1.0f,1.0f,0.0f);
	public TextAnchor textAlignment = TextAnchor.MiddleLeft;
	public Vector2 contentOffset = new Vector2(0.0f, 0.0f);
	public int fontSize;
	public Font font;
}
[Serializable]
public class StyleArray
{
    public GUIStyle[] array = new GUIStyle[0];
	
	public StyleArray(int size)
	{
		array = new GUIStyle[size];
	}
	
	public GUIStyle this[int idx]
	{
		get { return array[idx]; }
		set { array[idx] = value; }
	}
	
	public int Length
	{
		get { return array.Length; }
	}
}
/// <summary>
/// A component that allows you to create tables and display
/// your gui elements relative to the table. This is very similar
/// to the Table system in GTK+ and the DIV system in HTML. The amazing
/// thing is that you can use this with OnGUI.
/// 
/// The Table element supports custom backgrounds, font styles as well
/// as allowing you to insert custom GUIStyles for additional styling
/// flexibility.
/// 
/// To use this class, define your columns and rows, offet them as you see fit.
/// Then from another component, you can call Table.GetSize(col, row) to get the
/// position of the cell of your table inside the window. Use GUILayout.Area and 
/// static size layouting (fixed-width and fixed-height GUILayout.Box) to create
/// pixel perfect area size for content to be placed into.
/// </summary>
[Serializable]
public class TableSettings
{
	public int columns = 1;
	public int rows = 1;

	public List<float> columnWidths = new List<float>(new float[]{0.0f, 1.0f});
	public List<float> rowHeights = new List<float>(new float[]{0.0f, 1.0f});
	
	public Vector2 shrinkRowPixels = Vector2.zero;
	public Vector2 shrinkCellPixels = Vector2.zero;
	
	public List<TableStyle> columnStyles = new List<TableStyle>();
	public List<TableStyle> rowStyles = new List<TableStyle>();

	public StyleWrap columnStyleWrapping = StyleWrap.clamp;
	public StyleWrap rowStyleWrapping = StyleWrap.repeat;

	
	[HideInInspector]
	public StyleArray[] styleBlend;

	/// <summary>
	/// Returns count evenly spaced fractions from 0 to 1; for count 3 that is 0, 0.5, 1. With count
	/// 1 the step divides by zero, which is harmless only because a single value 0 is added before
	/// it is used.
	/// </summary>
	private List<float> GetEqualDistribution(int count)
	{
		var list = new List<float>(Mathf.Max(2, count));
		float inc = 0.0f;
		for(int i = 0; i < count; i++)
		{
			list.Add(inc);
			inc += (1.0f/(count - 1));
		}
		
		return list;
	}
	
	public void UpdateArrays()
	{
		// +1 is needed to space the columns and rows correctly, i.e. 1 column == 2 boundaries
		var col = Mathf.Max(0, columns+1);
		var row = Mathf.Max(0, rows+1);
	
		// to make selecting easy, if this lst is out of sync
		// with the columns or rows, return a default distribution
		if(columnWidths.Count != col)
		{
			columnWidths = GetEqualDistribution(col);
		}
		
		if(rowHeights.Count != row)
		{
			rowHeights = GetEqualDistribution(row);
		}
		
		// Styles are built only when there is at least one column and one row.
		if(col > 1 && row > 1)
		{
			MakeBlend(col-1, row-1);
		}
	}

	/// <summary>
	/// clamp pins out-of-range indices to the ends; repeat cycles, so 5 with 3 styles gives 2. max
	/// must be above zero.
	/// </summary>
	private int Wrap(int pos, int max, StyleWrap wrap)
	{
		if(wrap == StyleWrap.clamp)
		{
			return Mathf.Clamp(pos, 0, max-1);
		}
		else
		{
			return Mathf.Max(0,pos)%max;
		}
	}

	private void BlendStyles(int col, int row)
	{
		// wrap/clamp array positions
		int colPos = 0;
		int rowPos = 0;

		if(columnStyles.Count > 0)
			colPos = Wrap(col, columnStyles.Count, columnStyleWrapping);

		if(rowStyles.Count > 0)		
			rowPos = Wrap(row, rowStyles.Count, rowStyleWrapping);
		
		var c = TableStyle.defaultStyle;
		var r = TableStyle.defaultStyle;
		
		// An empty style list leaves index 0, which fails this check and falls back to the default
		// style.
		if(colPos < columnStyles.Count)
			c = columnStyles[colPos];
		
		if(rowPos < rowStyles.Count)
			r = rowStyles[rowPos];
		
		styleBlend[col][row].wordWrap = true;
		
		// For font, size and background the column style wins and the row style fills in only when
		// the column leaves it unset.
		if(c.font != null)
		{
			styleBlend[col][row].font = c.font;
		}
		else if(r.font != null)
		{
			styleBlend[col][row].font = r.font;
		}
		
		if(c.fontSize != 0)
		{
			styleBlend[col][row].fontSize = c.fontSize;
		}
		else if(r.fontSize != 0)
		{
			styleBlend[col][row].fontSize = r.fontSize;
		}
	
		if(c.background != null)
		{
			styleBlend[col][row].normal.background = c.background;
		}
		else if(r.background != null)
		{
			styleBlend[col][row].normal.background = r.background;
		}
		
		styleBlend[col][row].alignment = c.textAlignment;

		// Colours are weighted by their own alpha and added, and alpha is the larger of the two; a
		// red column at alpha 1 and a blue row at alpha 0.5 give (1, 0, 0.5, 1).
		Color finalColor = c.textColor*c.textColor.a + r.textColor*r.textColor.a;
		finalColor.a = Mathf.Max(c.textColor.a, r.textColor.a);
		styleBlend[col][row].normal.textColor = finalColor;
		
		// The offset is the average of the two, so a lone column offset of (10, 0) becomes (5, 0).
		styleBlend[col][row].contentOffset = (c.contentOffset + r.contentOffset)/2.0f;
	}
	
	private void MakeBlend(int col, int row)
	{
		// The grid is rebuilt only when its size changes, but every cell is re-blended on each
		// call.
		if( styleBlend == null ||
			col != styleBlend.Length || 
			styleBlend.Length > 0 && row != styleBlend[0].Length)
		{
			styleBlend = new StyleArray[Mathf.Max(1, col)];
			
			for(int i = 0; i < col; i++)
			{
				styleBlend[i] = new StyleArray(Mathf.Max(1, row));
				for(int j = 0; j < row; j++)
				{
					styleBlend[i][j] = new GUIStyle();
				}
			}
		}
		
		for(int i = 0; i < col; i++)
		{
			for(int j = 0; j < row; j++)
			{
				BlendStyles(i , j);
			}
		}
	}
	
	public Rect GetRect(Rect container, int column, int row)
	{
		// Clamping keeps column+1 in range, so out-of-range indices resolve to the first or last
		// cell.
		column = Mathf.Clamp(column, 0, columnWidths.Count-2);
		row = Mathf.Clamp(row, 0, rowHeights.Count-2);
		
		var start = Aspect.TransformFromRect(new Vector2(columnWidths[column], rowHeights[row]), container);
		var end = Aspect.TransformFromRect(new Vector2(columnWidths[column+1], rowHeights[row+1]), container);

		// shrinkCellPixels is split evenly between both sides, so 10 px leaves a 5 px gap on each
		// edge.
		return new Rect(
						start.x + shrinkCellPixels.x/2, 
						start.y + shrinkCellPixels.y/2, 
						end.x - start.x - shrinkCellPixels.x, 
						end.y - start.y - shrinkCellPixels.y);
	}
	
	public Rect GetRectColumn(Rect container, int column)
	{
		column = Mathf.Clamp(column, 0, columnWidths.Count-2);

		var start = Aspect.TransformFromRect(new Vector2(columnWidths[column], 0), container);
		var end = Aspect.TransformFromRect(new Vector2(columnWidths[column+1], 1), container);
		
		return new Rect( 
						start.x + shrinkRowPixels.x/2, 
						start.y + shrinkRowPixels.y/2, 
						end.x - start.x - shrinkRowPixels.x, 
						end.y - start.y - shrinkRowPixels.y);
	}
	
	public Rect GetRectRow(Rect container, int row)
	{
		row = Mathf.Clamp(row, 0, rowHeights.Count-2);
		
		var start = Aspect.TransformFromRect(new Vector2(0, rowHeights[row]), container);
		var end = Aspect.TransformFromRect(new Vector2(1, rowHeights[row+1]), container);
		
		return new Rect( 
						start.x + shrinkRowPixels.x/2, 
						start.y + shrinkRowPixels.y/2, 
						end.x - start.x - shrinkRowPixels.x, 
						end.y - start.y - shrinkRowPixels.y);
	}

	/// <summary>
	/// No bounds check; indices must be inside the grid built by UpdateArrays.
	/// </summary>
	public GUIStyle GetSyle(int column, int row)
	{
		return styleBlend[column][row];
	}
}
