/*
 * Drives a two-pane collection screen. Apply fills the group grid with one tab per team group and
 * selects the first tab. Selecting a group rebuilds the thema grid with that group's collections,
 * and picking a collection forwards it through SelectThemaAction. Each pane draws its items from
 * its own pool, and the type enum indexes the arrays for both panes. The league buttons pass their
 * choice outward through filterAction.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Unit;

public class CollectionUI : UIBase
{
	/// <summary>
	/// These values index the Scroll, Grid and pool arrays: Group is 0 and Thema is 1.
	/// </summary>
	public enum type {
		Group,
		Thema
	}
	
	public CollectionUI()
	{
	}
	
	[SerializeField]
	private UILabel[] label;
	[SerializeField]
	private UIScrollView[] Scroll;
	[SerializeField]
	private UIGrid[] Grid;
	[SerializeField]
	private GameObjectPool[] pool;
	/// <summary>
	/// Both callbacks are invoked without a null check, so the owner must assign them before the
	/// league buttons or thema items are used.
	/// </summary>
	public System.Action<Collection.LeagueOption> filterAction;
	public System.Action<CollectionData> SelectThemaAction;
	public GameObject toggle_league;

	public override void Init()
	{
		UIUtil.SetLabel(label[0], 900402);
		UIUtil.SetLabel(label[1], 900403);
		UIUtil.SetLabel(label[2], 953001);
		base.Init();
		// The AL/NL league filter is shown only for the CYVERA project.
		toggle_league.SetActive(Config.project == Config.ProjectType.CYVERA ? true : false);
	}
	public override bool Shuts()
	{
		return base.Shuts();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(List<List<CollectionData>> collectionGrouplist)
	{
		List<CollectionData> collectionlist = null;
		// Returns the existing tabs to the pool before refilling, so repeated calls do not stack
		// tabs.
		pool[(int)type.Group].Remove(Grid[(int)type.Group].gameObject);
		for (int i = 0; i < collectionGrouplist.Count; ++i)
		{
			//그룹 채우기
			GameObject obj = pool[(int)type.Group].AddChild(Grid[(int)type.Group].gameObject);
			obj.GetComponent<CollectionGroupItem>().Apply(collectionGrouplist[i], OnSelectGroup);
			// Remembers the first group so it can be selected once the grid is built; with an
			// empty input it stays null, and OnSelectGroup then only clears the thema pane.
			if (collectionlist == null)
				collectionlist = collectionGrouplist[i];
		}

		//정렬
		Scroll[(int)type.Group].ResetPosition();
		Grid[(int)type.Group].Reposition();

		OnSelectGroup(collectionlist);
	}

	public void Refresh()
	{
		// Redraws each thema row in place; each row also clears its own selection mark when it
		// refreshes.
		for (int i = 0; i < Grid[(int)type.Thema].transform.childCount; ++i)
		{
			Grid[(int)type.Thema].transform.GetChild(i).GetComponent<CollectionThemaItem>().Refresh();
		}
	}

	void OnSelectGroup(List<CollectionData> collectionlist)
	{
		//테마 삭제
		pool[(int)type.Thema].Remove(Grid[(int)type.Thema].gameObject);

		if (collectionlist == null)
			return;

		//그룹 선택 변경
		for (int i = 0; i < Grid[(int)type.Group].transform.childCount; ++i)
		{
			// Passes the same list instance that each tab was given, so the reference check in
			// Select can match.
			Grid[(int)type.Group].transform.GetChild(i).GetComponent<CollectionGroupItem>().Select(collectionlist);
		}

		//테마 채우기
		for (int i = 0; i < collectionlist.Count; ++i)
		{
			GameObject obj = pool[(int)type.Thema].AddChild(Grid[(int)type.Thema].gameObject);
			obj.GetComponent<CollectionThemaItem>().Apply(collectionlist[i], OnSelectThema);
		}

		//정렬
		Scroll[(int)type.Thema].ResetPosition();
		Grid[(int)type.Thema].Reposition();
	}

	void OnSelectThema(CollectionData collectiondata)
	{
		//테마 선택 변경
		for (int i = 0; i < Grid[(int)type.Thema].transform.childCount; ++i)
		{
			Grid[(int)type.Thema].transform.GetChild(i).GetComponent<CollectionThemaItem>().Select(collectiondata);
		}
		
		// The highlight is updated first, and then the owner is notified.
		SelectThemaAction(collectiondata);
	}

	public void OnAL()
	{
		filterAction(Collection.LeagueOption.AL);
	}

	public void OnNL()
	{
		filterAction(Collection.LeagueOption.NL);
	}
}
