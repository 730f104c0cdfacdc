/*
 * Keeps one scoreboard cell per inning under a grid and fills each cell from a game score. Apply
 * walks the innings in order. It reuses the cell already held in lstItems for that index, or takes
 * a new one from the object pool when none exists, so list index i always holds inning i + 1. The
 * two public flags decide whether the grid re-lays out after each new cell and whether the scroll
 * view returns to its start once the pass ends.
 */
using UnityEngine;

//--------------------------------------------------------------------------------
public class MatchInningScoreUI : UIBase
{
	//--------------------------------------------------------------------------------
	// Field
	#region UI Setting 1
	[SerializeField]
	UIScrollView sv;
	[SerializeField]
	UIGrid grid;
	[SerializeField]
	GameObjectPool goPool;
	[SerializeField]
	GameObject goPrefab;
	#endregion
	#region UI Product 1
	/// <summary>
	/// Cells in inning order, filled by AddChild and reused by RefreshChild on later Apply calls.
	/// </summary>
	System.Collections.Generic.List<MatchScoreBoardItemUI> lstItems
		= new System.Collections.Generic.List<MatchScoreBoardItemUI>();
	#endregion
	#region UI Setting 2
	public bool isGridRepos = true;
	public bool isViewRepos = true;
	#endregion

	//--------------------------------------------------------------------------------
	// Method
	#region UI Product 2
	//--------------------------------------------------------------------------------
	public void Apply(Match.GameScore score)
	{
		if (null == goPool)
		{
			// The pool is created lazily from goPrefab on the first Apply when none was assigned
			// in the inspector.
			goPool = GameObjectPool.MakeComponent(
				gameObject,
				goPrefab, 10, 10);
		}

		// At least 12 cells are shown even early in a game, so inning 3 still builds 12 and a game
		// in inning 14 builds 14.
		int totalInnings = Mathf.Max(12, score.inning);

		for (int i = 0; i < totalInnings; ++i)
		{
			// 이닝의 값을 새로고침
			if (RefreshChild(score, i)) continue;

			// 새로 만들어지는 이닝
			if (!AddChild(score, i + 1))
			{
				// Returning here leaves the remaining innings unbuilt and skips the scroll enable
				// and reset below.
				Debug.LogErrorFormat("[ MATCH INNING SCORE UI ] Failed Add Child !! inning = {0}", i + 1);
				return;
			}
		}

		// Scrolling is turned on only once the game passes inning 12, the point where cells beyond
		// the fixed 12 exist.
		if (null != sv)
			UIUtil.SetEnable(sv, 12 < score.inning);

		if (isViewRepos)
			ResetPosition();
	}
	//--------------------------------------------------------------------------------
	public void Reposition()
	{
		if (null != grid)
		{
			grid.Reposition();
		}
	}
	//--------------------------------------------------------------------------------
	public void ResetPosition()
	{
		if (null != sv)
		{
			sv.ResetPosition();
		}
	}
	//--------------------------------------------------------------------------------
	public void SetDrag(float x = 0f, float y = 0f)
	{
		if (sv != null)
			sv.SetDragAmount(x, y, false);
	}
	#endregion
	#region UI Product 3
	//--------------------------------------------------------------------------------
	bool AddChild(Match.GameScore score, int inning)
	{
		GameObject go = goPool.AddChild(grid.gameObject);
		if (null != go)
		{
			MatchScoreBoardItemUI comp = go.GetComponent<MatchScoreBoardItemUI>();
			if (null != comp)
			{
				comp.Apply(score, inning);
				lstItems.Add(comp);

				// With isGridRepos set, the grid re-lays out after every added cell, not once per
				// Apply.
				if (isGridRepos)
					Reposition();

				return true;
			}
		}

		return false;
	}

	//--------------------------------------------------------------------------------
	bool RefreshChild(Match.GameScore score, int idx)
	{
		// An index past the end returns false, so Apply appends a new cell for that inning
		// instead.
		if (null == lstItems || lstItems.Count <= idx) return false;

		if (null != lstItems[idx])
		{
			lstItems[idx].Apply(score, idx + 1);
			return true;
		}

		return false;
	}
	#endregion
}
