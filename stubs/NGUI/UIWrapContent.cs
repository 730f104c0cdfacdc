// Stand-in for NGUI's UIWrapContent: a few children reused as the rows of a long scrolled list (onInitializeItem fills each row).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
	public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

	public int itemSize = 100;
	public bool cullContent = true;
	public int minIndex = 0;
	public int maxIndex = 0;
	public bool hideInactive = false;
	[NonSerialized] public OnInitializeItem onInitializeItem;

	[NonSerialized] protected UIPanel mPanel;
	[NonSerialized] protected UIScrollView mScroll;
	[NonSerialized] protected bool mHorizontal = false;
	[NonSerialized] protected bool mFirstTime = false;
	[NonSerialized] protected List<Transform> mChildren = new List<Transform>();

	protected virtual void Start()
	{
		SortBasedOnScrollMovement();
		WrapContent();
		if (mPanel != null) mPanel.onClipMove = OnMove;
		mFirstTime = false;
	}

	protected virtual void OnMove(UIPanel panel) => WrapContent();

	// Takes the children in the order of their position along the scroll direction and lays them out.
	[ContextMenu("Sort Based on Scroll Movement")]
	public virtual void SortBasedOnScrollMovement()
	{
		if (!CacheScrollView()) return;
		CollectChildren();
		if (mHorizontal) mChildren.Sort(UIGrid.SortHorizontal);
		else mChildren.Sort(UIGrid.SortVertical);
		ResetChildPositions();
	}

	[ContextMenu("Sort Alphabetically")]
	public virtual void SortAlphabetically()
	{
		if (!CacheScrollView()) return;
		CollectChildren();
		mChildren.Sort(UIGrid.SortByName);
		ResetChildPositions();
	}

	void CollectChildren()
	{
		mChildren.Clear();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeInHierarchy)) mChildren.Add(t);
		}
	}

	protected bool CacheScrollView()
	{
		mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
		mScroll = mPanel != null ? NGUITools.Find<UIScrollView>(mPanel.gameObject) : null;
		if (mScroll == null) mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (mScroll == null) return false;
		if (mScroll.movement == UIScrollView.Movement.Horizontal) mHorizontal = true;
		else if (mScroll.movement == UIScrollView.Movement.Vertical) mHorizontal = false;
		else return false;
		return true;
	}

	// Row i sits at i * itemSize (downwards when vertical) and gets the real index of that position.
	protected virtual void ResetChildPositions()
	{
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
			UpdateItem(t, i);
		}
	}

	// Moves the rows that left the view to the other end and fills them again.
	public virtual void WrapContent()
	{
		if (mPanel == null && !CacheScrollView()) return;
		if (mChildren.Count == 0) CollectChildren();
		float extents = itemSize * mChildren.Count * 0.5f;
		if (extents <= 0f || mPanel == null) return;
		Vector4 clip = mPanel.finalClipRegion;
		Vector3 center = transform.InverseTransformPoint(mPanel.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f)));
		bool allWithinRange = minIndex == maxIndex;
		for (int i = 0; i < mChildren.Count; i++)
		{
			Transform t = mChildren[i];
			Vector3 pos = t.localPosition;
			float distance = (mHorizontal ? pos.x - center.x : pos.y - center.y);
			float step = extents * 2f;
			int guard = 0;
			// Repeats the wrap until the row is back within range, at most 1000 moves a call.
			// NGUI's own UIWrapContent moves each row by one span at most per call.
			while (Mathf.Abs(distance) > extents && guard++ < 1000)
			{
				float move = distance < 0f ? step : -step;
				int realIndex = Mathf.RoundToInt(((mHorizontal ? pos.x : pos.y) + move) / itemSize);
				if (!allWithinRange && (realIndex < minIndex || realIndex > maxIndex)) break;
				if (mHorizontal) pos.x += move; else pos.y += move;
				t.localPosition = pos;
				UpdateItem(t, i);
				distance += move;
			}
			if (cullContent && mPanel.clipping != UIDrawCall.Clipping.None)
			{
				float half = (mHorizontal ? clip.z : clip.w) * 0.5f + itemSize;
				t.gameObject.SetActive(Mathf.Abs(distance) <= half);
			}
		}
	}

	protected virtual void UpdateItem(Transform item, int index)
	{
		if (onInitializeItem == null) return;
		int realIndex = mHorizontal ? Mathf.RoundToInt(item.localPosition.x / itemSize) : Mathf.RoundToInt(item.localPosition.y / itemSize);
		onInitializeItem(item.gameObject, index, realIndex);
	}
}
