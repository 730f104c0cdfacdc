// Stand-in for NGUI's UIGrid: lays its children out in cells (cellWidth x cellHeight, maxPerLine a line), sorted as asked.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places children in cells of cellWidth by cellHeight, filling maxPerLine cells before starting a
/// new line, then shifts them all by the pivot; CellSnap only rounds each position to the nearest
/// cell. Unlike NGUI, equal sort keys keep their child order, names compare ordinally rather than
/// by culture, and there is no animated or panel-constrained placement.
/// </summary>
public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Arrangement { Horizontal, Vertical, CellSnap }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool hideInactive = false;

	[NonSerialized] public OnReposition onReposition;

	[NonSerialized] protected bool mReposition = false;
	[NonSerialized] protected bool mInitDone = false;

	// Set to lay the children out again on the next frame.
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	// The children to lay out, in the grid's sort order.
	public List<Transform> GetChildList()
	{
		List<Transform> list = Children(transform, hideInactive);
		if (sorting != Sorting.None && arrangement != Arrangement.CellSnap)
		{
			if (sorting == Sorting.Alphabetic) StableSort(list, SortByName);
			else if (sorting == Sorting.Horizontal) StableSort(list, SortHorizontal);
			else if (sorting == Sorting.Vertical) StableSort(list, SortVertical);
			else Sort(list);
		}
		return list;
	}

	// The children of t in order, without the inactive ones when hideInactive (UITable lays them out too).
	internal static List<Transform> Children(Transform t, bool hideInactive)
	{
		var list = new List<Transform>();
		for (int i = 0; i < t.childCount; i++)
		{
			Transform c = t.GetChild(i);
			if (!hideInactive || (c != null && c.gameObject.activeSelf)) list.Add(c);
		}
		return list;
	}

	static void StableSort(List<Transform> list, Comparison<Transform> cmp)
	{
		var indexed = new List<KeyValuePair<int, Transform>>();
		for (int i = 0; i < list.Count; i++) indexed.Add(new KeyValuePair<int, Transform>(i, list[i]));
		indexed.Sort((a, b) => { int r = cmp(a.Value, b.Value); return r != 0 ? r : a.Key.CompareTo(b.Key); });
		for (int i = 0; i < list.Count; i++) list[i] = indexed[i].Value;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	public static int SortByName(Transform a, Transform b) => string.CompareOrdinal(a.name, b.name);
	public static int SortHorizontal(Transform a, Transform b) => a.localPosition.x.CompareTo(b.localPosition.x);
	public static int SortVertical(Transform a, Transform b) => b.localPosition.y.CompareTo(a.localPosition.y);

	protected virtual void Sort(List<Transform> list) => StableSort(list, SortByName);

	protected virtual void Start()
	{
		if (!mInitDone) mInitDone = true;
		Reposition();
		enabled = false;
	}

	protected virtual void Update()
	{
		Reposition();
		enabled = false;
	}

	[ContextMenu("Execute")]
	public virtual void Reposition()
	{
		mReposition = false;
		mInitDone = true;
		ResetPosition(GetChildList());
		onReposition?.Invoke();
	}

	// Places the children cell by cell; maxPerLine cells a line (0: one line), then offsets the whole by the pivot.
	protected void ResetPosition(List<Transform> list)
	{
		mReposition = false;
		int x = 0, y = 0, maxX = 0, maxY = 0;
		foreach (Transform t in list)
		{
			Vector3 pos = t.localPosition;
			float depth = pos.z;
			if (arrangement == Arrangement.CellSnap)
			{
				if (cellWidth > 0) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
				if (cellHeight > 0) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
			}
			else
			{
				pos = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, depth) : new Vector3(cellWidth * y, -cellHeight * x, depth);
			}
			t.localPosition = pos;
			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}

		if (pivot != UIWidget.Pivot.TopLeft)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			float fx, fy;
			if (arrangement == Arrangement.Horizontal) { fx = Mathf.Lerp(0f, maxX * cellWidth, po.x); fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y); }
			else { fx = Mathf.Lerp(0f, maxY * cellWidth, po.x); fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y); }
			foreach (Transform t in list)
			{
				Vector3 p = t.localPosition;
				t.localPosition = new Vector3(p.x - fx, p.y - fy, p.z);
			}
		}
	}
}
