/*
 * Keeps a scrolling grid of lineup card rows filled from a pool of LineupViewCardItemUI objects.
 * Init calls Initialize, which requires cardPrefab and creates the pool and the player list. An
 * Apply overload must run before ClearPool, since Apply is what creates dicCardList. Each Apply
 * returns all pooled rows, builds one row per player in list order, indexes the rows by card
 * unique ID, and relays card clicks through this object's onClickCard. The two overloads differ in
 * where each player's record comes from and in whether the season flag is fixed to true.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineupViewPlayerListUI : UIBase
{
	public dgOnUIEventArg1 onClickCard;
	public dgOnUIEventArg1 onPressCard;
	
	[SerializeField] UIScrollView uiScrollView = null;
	[SerializeField] UIGrid uiGrid = null;
	[SerializeField] LineupViewCardItemUI cardPrefab = null;

	/// <summary>
	/// Keyed by each row's uniqueID after its Apply. Dictionary.Add throws if two rows report the
	/// same ID; for example, two rows whose cards were not created both report 0.
	/// </summary>
	public Dictionary<int, LineupViewCardItemUI> dicCardList { get; private set; }
	/// <summary>
	/// Players in the order their rows were added; a player whose pooled object or component was
	/// missing is not added.
	/// </summary>
	public List<PlayerBase> lstPlayers { get; private set; }
	
	GameObjectPool goPool;


	#region Initialize
	public override void Init()
	{
		base.Init();
		
		Initialize();
	}

	public override void Clear()
	{
		base.Clear();
	}

	public bool Initialize()
	{
		if(null == cardPrefab)
		{
			Debug.LogError("[LineupView] LineupViewPlayerListUI : Card Prefab ( null )");
			return false;
		}

		lstPlayers = new List<PlayerBase>();

		// Every row later comes from this pool through AddChild on the grid.
		goPool = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(cardPrefab)), 15, 5);
		return true;
	}

	public void ClearPool()
	{
		// Returns the grid's pooled children to the pool and flags the grid to reposition only
		// when Remove reports true. dicCardList must already exist here.
		if(goPool.Remove(uiGrid.gameObject))
		{
			uiGrid.repositionNow = true;
		}

		dicCardList.Clear();
		lstPlayers.Clear();
	}
	
	public void Apply(LineupBoxSetInfo setInfo, List<PlayerBase> pList, Season.Team team, bool bClickable)
    {
		if(null == dicCardList)
    	{
        	dicCardList = new Dictionary<int, LineupViewCardItemUI>();
		}

		ClearPool();

		// With a null list, the grid stays empty after ClearPool and the scroll position is not
		// reset.
		if(null == pList)
		{
			Debug.LogError(" [AuctionLineupView] PlayerBase List is exist !! ( null )");
			return;
		}

        foreach (PlayerBase pb in pList)
        {
            GameObject goObj = goPool.AddChild(uiGrid.gameObject);
            if (goObj != null)
            {
                LineupViewCardItemUI uiCard = goObj.GetComponent<LineupViewCardItemUI>();
                if (uiCard != null)
                {
					// Pitcher views wrap each player as PitcherInfo with starterNo. Batter views
					// use BatterInfo for every player, pitchers included.
					if(true == setInfo.isPitcherType)
					{
						// Records are looked up through team.recordInfo, so team must be non-null.
						// This overload always passes true as the season flag.
						LineupView.PitcherInfo startInfo = new LineupView.PitcherInfo(pb, pb.pitcherIndex, team.recordInfo.FindPitcherRecord(pb.uniqueID), setInfo.starterNo);
						if(null != startInfo)
						{
							uiCard.Apply(setInfo, startInfo, true, bClickable);
						}
					}
					else if(true == pb.isPitcher)
					{
						LineupView.BatterInfo playerInfo = new LineupView.BatterInfo(pb, pb.batterIndex, team.recordInfo.FindBatterRecord(pb.uniqueID));
						if(null != playerInfo)
						{
							uiCard.Apply(setInfo, playerInfo, true, bClickable);
						}
					}
					else
					{
						LineupView.BatterInfo playerInfo = new LineupView.BatterInfo(pb, pb.batterIndex, team.recordInfo.FindBatterRecord(pb.uniqueID));
						if(null != playerInfo)
						{
							uiCard.Apply(setInfo, playerInfo, true, bClickable);
						}
					}

					// Selection is applied after Apply because the row's uniqueID is 0 until its
					// card exists.
					uiCard.SetSelected(setInfo);
                    uiCard.onClickCard = OnClickCard;
                    uiCard.onPressCard = OnPressCard;
					dicCardList.Add(uiCard.uniqueID, uiCard);
					lstPlayers.Add(pb);
				}
            }
            // The grid is repositioned after each player. ResetPosition after the loop returns the
            // scroll view to its start.
            uiGrid.Reposition();
        }
		uiScrollView.ResetPosition();
	}


	public void Apply(LineupBoxSetInfo setInfo, List<PlayerBase> pList, TeamRecord tRecord, bool bSeason, bool bClickable)
    {
		if(null == dicCardList)
    	{
        	dicCardList = new Dictionary<int, LineupViewCardItemUI>();
		}

		ClearPool();

		if(null == pList)
		{
			Debug.LogError(" [AuctionLineupView] PlayerBase List is exist !! ( null )");
			return;
		}

        foreach (PlayerBase pb in pList)
        {
            GameObject goObj = goPool.AddChild(uiGrid.gameObject);
            if (goObj != null)
            {
                LineupViewCardItemUI uiCard = goObj.GetComponent<LineupViewCardItemUI>();
                if (uiCard != null)
                {
					if(true == setInfo.isPitcherType)
					{
						// When tRecord or its record list is null, or no entry matches the
						// player's uniqueID, the row gets a null record.
						LineupView.PitcherInfo startInfo = new LineupView.PitcherInfo(pb, pb.pitcherIndex, tRecord == null || tRecord.pitcherRecords == null ? null : tRecord.pitcherRecords.Find(rec => rec.uID == pb.uniqueID), setInfo.starterNo);
						if(startInfo != null)
						{
							uiCard.Apply(setInfo, startInfo, bSeason, bClickable);
						}
					}
					else if(true == pb.isPitcher)
					{
						LineupView.BatterInfo playerInfo = new LineupView.BatterInfo(pb, pb.batterIndex, tRecord == null || tRecord.batterRecords == null ? null : tRecord.batterRecords.Find(rec => rec.uID == pb.uniqueID));
						if(playerInfo != null)
						{
							uiCard.Apply(setInfo, playerInfo, bSeason, bClickable);
						}
					}
					else
					{
						LineupView.BatterInfo playerInfo = new LineupView.BatterInfo(pb, pb.batterIndex, tRecord == null || tRecord.batterRecords == null ? null : tRecord.batterRecords.Find(rec => rec.uID == pb.uniqueID));
						if(playerInfo != null)
						{
							uiCard.Apply(setInfo, playerInfo, bSeason, bClickable);
						}
					}

					uiCard.SetSelected(setInfo);
					uiCard.onClickCard = OnClickCard;
					uiCard.onPressCard = OnPressCard;
					dicCardList.Add(uiCard.uniqueID, uiCard);
					lstPlayers.Add(pb);
				}
            }
            uiGrid.Reposition();
        }
		uiScrollView.ResetPosition();
	}
	#endregion	Initialize
	#region Control Function 

	/// <summary>
	/// Re-checks every row against setInfo.selPlayers, so it should be called whenever that
	/// selection set changes.
	/// </summary>
	public void SetSelectActive(LineupBoxSetInfo setInfo)
	{
		if(null != dicCardList)
		{
			foreach (KeyValuePair<int, LineupViewCardItemUI> kv in dicCardList)
			{
				kv.Value.SetSelected(setInfo);
			}
		}
	}
	#endregion
	
	#region EventDelegete
	public void OnClickCard(int uID)
	{
		if(null != onClickCard)
		{
			onClickCard(uID);
		}
	}

	public void OnPressCard(int uID)
	{
		if(null != onPressCard)
		{
			onPressCard(uID);
		}
	}
	#endregion EventDelegete
}
