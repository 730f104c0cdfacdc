// Stand-in for NGUI's UITable: lays its children out in columns, each cell as large as its widgets, with padding.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays children out column by column in list order, each column as wide as its widest cell.
/// Direction has only Down, not NGUI's Up, so rows always grow downward, and Sorting lacks NGUI's
/// Custom.
/// </summary>
public class UITable : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Direction { Down }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot cellAlignment = UIWidget.Pivot.TopLeft;
	public bool hideInactive = true;
	public Vector2 padding = Vector2.zero;

	[NonSerialized] public OnReposition onReposition;
	[NonSerialized] protected bool mReposition = false;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	public List<Transform> GetChildList()
	{
		List<Transform> list = UIGrid.Children(transform, hideInactive);
		if (sorting == Sorting.Alphabetic) list.Sort(UIGrid.SortByName);
		else if (sorting == Sorting.Horizontal) list.Sort(UIGrid.SortHorizontal);
		else if (sorting == Sorting.Vertical) list.Sort(UIGrid.SortVertical);
		return list;
	}

	protected virtual void Start() { Reposition(); enabled = false; }
	protected virtual void LateUpdate() { if (mReposition) Reposition(); enabled = false; }

	[ContextMenu("Execute")]
	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		if (list.Count > 0) RepositionVariableSize(list);
		onReposition?.Invoke();
	}

	// Each cell takes the bounds of the widgets under its child; a column is as wide as its widest cell, a row as high as its highest.
	protected void RepositionVariableSize(List<Transform> children)
	{
		int cols = columns > 0 ? columns : children.Count;
		int rows = (children.Count + cols - 1) / cols;
		var bounds = new Bounds[children.Count];
		var colW = new float[cols];
		var rowH = new float[rows];
		for (int i = 0; i < children.Count; i++)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(children[i], !hideInactive);
			bounds[i] = b;
			colW[i % cols] = Mathf.Max(colW[i % cols], b.size.x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], b.size.y);
		}
		Vector2 align = NGUIMath.GetPivotOffset(cellAlignment);
		float y = 0f;
		for (int r = 0; r < rows; r++)
		{
			float x = 0f;
			for (int c = 0; c < cols; c++)
			{
				int i = r * cols + c;
				if (i >= children.Count) break;
				Bounds b = bounds[i];
				Transform t = children[i];
				float px = x + padding.x - b.min.x + (colW[c] - b.size.x) * align.x;
				float py = direction == Direction.Down
					? -(y + padding.y) - b.max.y - (rowH[r] - b.size.y) * (1f - align.y)
					: (y + padding.y) - b.min.y + (rowH[r] - b.size.y) * align.y;
				t.localPosition = new Vector3(px, py, t.localPosition.z);
				x += colW[c] + padding.x * 2f;
			}
			y += rowH[r] + padding.y * 2f;
		}
	}
}
