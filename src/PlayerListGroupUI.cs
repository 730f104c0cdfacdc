/*
 * Builds and manages a scrollable list of player cards taken from an object pool. The list has
 * sortable column headers, single, multi and all-select checking, and a switch between two sets of
 * card info columns. Init must run first: it builds the header wrappers and the pool, and sets the
 * default OverRall sort. Apply then clears the list, adds one card per player, re-sorts with the
 * last key and direction, and pushes the current info group to every card. Card clicks come back
 * through OnClickPlayerCard and header clicks through OnSort, and both reach the owner through the
 * public callbacks.
 */
using Manage;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerListGroupUI : UIBase
{
    /// <summary>
    /// Sort keys. Each value from Team to Lock also indexes uiSortTypeList, so this order must
    /// match the order in which SetStaticUI builds the headers. OnSort ignores None.
    /// </summary>
    public enum Type
    {
        None = -1,
        Team,
        Year,
        Name,
        OverRall,
        Enchant,
        Position,
        Level,
        Recharter,
        TrainingPoint,
        Equip,
        SkillCount,
        Lock,
        Checked,
        Max,
    }


    #region Inspector
    [SerializeField]
    UIToggle toggle_AllCheck;

    [SerializeField] UIScrollView           sv_PlayerCardList;
    [SerializeField] UIGrid                 grid_PlayerCardList;
    [SerializeField] GameObjectPool         pool_PlayerCard;
    [SerializeField] UIBase                 prefab_PlayerCard;

    [SerializeField] GameObject[]           uiSortList;
    /// <summary>
    /// Built in SetStaticUI with one wrapper per header object; entry i is highlighted when sorting
    /// by Type value i.
    /// </summary>
    PlayerListSortType[]                    uiSortTypeList;

    [SerializeField] GameObject    infoGroupA;
    [SerializeField] GameObject    infoGroupB;
    [SerializeField] UIButton      btn_ChaingeInfoGroup;
    /// <summary>
    /// Shown only while info group TypeB is active.
    /// </summary>
    [SerializeField] UISprite      sprite_ActiveInfoBtn;


    #endregion


    #region event
    /// <summary>
    /// Receives the clicked card's uniqueID and whether that card is checked after the click.
    /// </summary>
    public delegate void dgOnClickCard(int uID, bool check);
    public dgOnClickCard onClickPlayerCard { get; set; }
    public dgOnUIEvent		onCheckPlayerCard {get;set;}
    /// <summary>
    /// Called with the new all-check state from both OnClickAllCheck and AllCheck.
    /// </summary>
    public dgOnUIEventArg3 onAllCheck { get; set; }
    public dgOnUIEventArg1 onClickDetail { get; set; }
	
	#endregion

	/// <summary>
	/// Set by Apply. When true a click flips only the clicked card; otherwise the clicked card
	/// becomes the only checked one.
	/// </summary>
	bool isUseMultiSelect;
    /// <summary>
    /// Set by Apply. When false, OnClickAllCheck plays its sound and then does nothing.
    /// </summary>
    bool isUseAllSelect;

	#region override

    /// <summary>
    /// Last sort key. Apply re-sorts by it, and OnSort compares against it to decide whether a
    /// repeat click flips the direction.
    /// </summary>
    public	PlayerListGroupUI.Type sortType;
    /// <summary>
    /// True when the sorted list was reversed after the ascending sort.
    /// </summary>
    public	bool sortLesser {get; private set;}
    /// <summary>
    /// True from Init until the first OnSort, which then sorts with lesser false without reading
    /// the previous direction.
    /// </summary>
    public	bool isInitialize {get; private set;}

    /// <summary>
    /// Counts every card in the list, not just the checked ones.
    /// </summary>
    public int invenTotalCount { get { return playerCards.Count; } }

    /// <summary>
    /// Must run before Apply: SetStaticUI fills uiSortTypeList, and the pool is needed by AddPlayer
    /// and ClearPlayers. A pool is built here only when none was assigned in the inspector; it
    /// starts with 10 cards and grows by 5.
    /// </summary>
    public override void Init()
    {
        base.Init();
        
        SetStaticUI();

        sortType = PlayerListGroupUI.Type.OverRall;
        isInitialize = true;

        if (pool_PlayerCard == null)
        {
            pool_PlayerCard = GameObjectPool.MakeComponent
                                            (  gameObject // GameObject parent
                                            , UIManager.LoadOBJ(new UIResc("PlayerCard/ListTypePlayerCardUI", prefab_PlayerCard))
                                            , 10       // count    
                                            , 5);       // addCount  
        }
    }

    /// <summary>
    /// Drops only the card click callback and the card references; the other callbacks stay set.
    /// </summary>
    public override void Clear()
    {
        onClickPlayerCard = null;
        playerCards.Clear();

        base.Clear();
    }
    #endregion

    #region member variable
    List<ListTypePlayerCardUI>              playerCards = new List<ListTypePlayerCardUI>();
	/// <summary>
	/// Read by AddPlayer. When false, new cards get no click or detail handlers.
	/// </summary>
	bool		                            isUseSelect = true;
    /// <summary>
    /// Which info columns the header and cards show; starts at TypeA and is flipped by
    /// OnClickCardInfoGroup.
    /// </summary>
    ListTypePlayerCardUI.CardInfoGroup      cardInfoGroup = ListTypePlayerCardUI.CardInfoGroup.TypeA;


    #endregion

    #region SetUI

    /// <summary>
    /// UI 셋팅
    /// </summary>
    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "Label_Desc_Select", 922012, null);

        int idx = 0;
        // Needs at least 12 header objects; the entries are written in Type order from Team to
        // Lock.
        uiSortTypeList = new PlayerListSortType[uiSortList.Length];
        uiSortTypeList[idx] = new PlayerListSortType(uiSortList[idx++], Utility.GetString(925804));
        uiSortTypeList[idx] = new PlayerListSortType(uiSortList[idx++], Utility.GetString(925805));
        uiSortTypeList[idx] = new PlayerListSortType(uiSortList[idx++], Utility.GetString(925806));
        uiSortTypeList[idx] = new PlayerListSortType(uiSortList[idx++], Utility.GetString(925807));
        uiSortTypeList[idx] = new PlayerListSortType(uiSortList[idx++], Utility.GetString(925808));
        uiSortTypeList[idx] = new PlayerListSortType(uiSortList[idx++], Utility.GetString(925809));
        uiSortTypeList[idx] = new PlayerListSortType(uiSortList[idx++], Utility.GetString(925810));
        uiSortTypeList[idx] = new PlayerListSortType(uiSortList[idx++], Utility.GetString(925811));
        uiSortTypeList[idx] = new PlayerListSortType(uiSortList[idx++], Utility.GetString(925812));
        uiSortTypeList[idx] = new PlayerListSortType(uiSortList[idx++], Utility.GetString(925814));
        uiSortTypeList[idx] = new PlayerListSortType(uiSortList[idx++], Utility.GetString(925815));
        uiSortTypeList[idx] = new PlayerListSortType(uiSortList[idx++], Utility.GetString(925813));
    }
	#endregion

    /// <summary>
    /// Rebuilds the list from scratch. The select flags are stored before any card is added,
    /// because AddPlayer reads isUseSelect. The all-check toggle starts on only when both
    /// useAllSelect and startSelect are true.
    /// </summary>
    public void Apply(List<PlayerBase> playerList, bool useSelect, bool startSelect = false, bool useMultiSelect = false, bool useAllSelect = false, bool bDetail = false)
    {
        ClearPlayers();

		isUseSelect = useSelect;
        isUseAllSelect = useAllSelect;
        isUseMultiSelect = useMultiSelect;

        SetAllCheckBtnState(isUseAllSelect && startSelect ? true : false);

        if (playerList != null)
        {
            foreach (PlayerBase player in playerList)
            {
                AddPlayer(player, startSelect, bDetail);
                grid_PlayerCardList.Reposition();
            }
        }

        // Passing true makes OnSort keep the stored direction instead of flipping it, as traced
        // there.
        OnSort(sortType, true);

        grid_PlayerCardList.Reposition();
        sv_PlayerCardList.ResetPosition();

        // With 6 or fewer cards the scroll view is turned off. For example, 6 cards disable it and
        // 7 enable it.
        sv_PlayerCardList.enabled = (grid_PlayerCardList.transform.childCount <= 6) ? false : true;

        Apply_CardInfoGroup(cardInfoGroup);
    }

    /// <summary>
    /// 플레이어 카드 개별 셋팅
    /// </summary>
    /// <param name="playerList"></param>
    public void Adjust(List<PlayerBase> playerList)
    {
        // Refreshes cards in place without re-sorting. Each card takes the first player with the
        // same uniqueID. Cards with no match, and players with no card, are left alone.
        if (playerList != null)
        {
            foreach (ListTypePlayerCardUI c in playerCards)
            {
                foreach (PlayerBase p in playerList)
                {
                    if (p.uniqueID == c.playerBase.uniqueID)
                    {
                        c.Apply(p);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Refreshes only the first card whose uniqueID matches; a null player, or one with no card,
    /// changes nothing.
    /// </summary>
    public void Adjust(PlayerBase pb)
    {
        if (pb == null)
            return;

        foreach (ListTypePlayerCardUI c in playerCards)
        {
            if (c.playerBase.uniqueID == pb.uniqueID)
            {
                c.Apply(pb);
                return;
            }
        }
    }

    /// <summary>
    /// 전체 선택 버튼 상태
    /// </summary>
    /// <param name="state"></param>
    public void SetAllCheckBtnState(bool state)
    {
        // A missing toggle is skipped, so lists without an all-check button still work.
        if (null != toggle_AllCheck)
        {
            toggle_AllCheck.Set(state);
        }
    }

    /// <summary>
    /// 상하관계 카드 리스트 선택버튼 상태
    /// </summary>
    /// <param name="state"></param>
    public void SetChildCheckBtnState(bool state)
    {
        // Sets every card to the same check state without raising any callback.
        foreach (ListTypePlayerCardUI c in playerCards)
        {
            c.SetCheckActive(state);
        }
    }
    

    /// <summary>
    /// 단일 선수 카드 추가
    /// </summary>
    /// <param name="player"></param>
    public void AddPlayer(PlayerBase player, bool useStartCheck, bool bDetail = true)
    {
        // Nothing is added for a null player, for a pool that yields no object, or for an object
        // without a ListTypePlayerCardUI.
        if (player == null)
            return;

        GameObject card = pool_PlayerCard.AddChild(grid_PlayerCardList.gameObject);
        if (card != null)
        {
            ListTypePlayerCardUI p = card.GetComponent<ListTypePlayerCardUI>();
            if (p != null)
            {
                p.Apply(player);
                // The slot number is the list count before adding, so the new card takes the next
                // index; for example, the fourth card gets 3.
                p.SetSlotNo(playerCards.Count);
                p.SetCheckActive(useStartCheck);
                p.SetDetailActive(bDetail);

				if (isUseSelect)
				{
					p.onClickUID = OnClickPlayerCard;
					p.onClickDetail = OnClickPlayerDetail;
				}

                playerCards.Add(p);
            }
        }
    }


    /// <summary>
    /// 현재 리스트 클리어
    /// </summary>
    public void ClearPlayers()
    {
        // Clears the references, then returns the grid's pooled card objects. The grid is
        // repositioned only when Remove returns true.
        if (playerCards != null)
            playerCards.Clear();

        if (pool_PlayerCard.Remove(grid_PlayerCardList.gameObject))
            grid_PlayerCardList.Reposition();
    }


	/// <summary>
	/// Sorts ascending with the comparer for the key, reverses the list when lesser is true, and
	/// renumbers the slots 0 to n-1. None sorts by player ID, but OnSort never passes it. A key
	/// with no case keeps the current order, which is still reversed when lesser is true. The grid
	/// and scroll view are reset even for an empty list.
	/// </summary>
	public void Sort(PlayerListGroupUI.Type type, bool lesser = false)
	{
		sortType = type;
		sortLesser = lesser;
	
		if (0 < playerCards.Count)
		{
			switch(sortType)
			{
			case PlayerListGroupUI.Type.None:	playerCards.Sort(ListTypePlayerCardUI.AscCompareByPlayerID); break;
            case PlayerListGroupUI.Type.Checked:playerCards.Sort(ListTypePlayerCardUI.AscCompareByChecked); break;
			case PlayerListGroupUI.Type.Team:			playerCards.Sort(ListTypePlayerCardUI.AscCompareByTeam); break;
			case PlayerListGroupUI.Type.Year:			playerCards.Sort(ListTypePlayerCardUI.AscCompareByYear); break;
			case PlayerListGroupUI.Type.Name:			playerCards.Sort(ListTypePlayerCardUI.AscCompareByName); break;
			case PlayerListGroupUI.Type.OverRall:		playerCards.Sort(ListTypePlayerCardUI.AscCompareByOverRall); break;
			case PlayerListGroupUI.Type.Enchant:		playerCards.Sort(ListTypePlayerCardUI.AscCompareByEnchant); break;
			case PlayerListGroupUI.Type.Level:			playerCards.Sort(ListTypePlayerCardUI.AscCompareByLevel); break;
			case PlayerListGroupUI.Type.Position:		playerCards.Sort(ListTypePlayerCardUI.AscCompareByPosition); break;
			case PlayerListGroupUI.Type.Recharter:		playerCards.Sort(ListTypePlayerCardUI.AscCompareByRecharter); break;
			case PlayerListGroupUI.Type.TrainingPoint:	playerCards.Sort(ListTypePlayerCardUI.AscCompareByPrice); break;
			case PlayerListGroupUI.Type.Equip:			playerCards.Sort(ListTypePlayerCardUI.AscCompareByEquipCount); break;
			case PlayerListGroupUI.Type.SkillCount:		playerCards.Sort(ListTypePlayerCardUI.AscCompareBySkill); break;
			case PlayerListGroupUI.Type.Lock:			playerCards.Sort(ListTypePlayerCardUI.AscCompareByLocked); break;
			}
		
			if (sortLesser)
			{
				playerCards.Reverse();
			}
			// Slot numbers are reassigned so they match the new list positions.
			int count = 0;
			foreach (ListTypePlayerCardUI c in playerCards)
			{
				c.SetSlotNo(count++);
				grid_PlayerCardList.Reposition();
			}
		}

		if (grid_PlayerCardList != null)
		{
			grid_PlayerCardList.sorting = UIGrid.Sorting.Alphabetic;
		}

		if (sv_PlayerCardList != null)
		{
			sv_PlayerCardList.ResetPosition();
		}

		if(grid_PlayerCardList != null)
		{
			grid_PlayerCardList.repositionNow = true;
		}
	}


    /// <summary>
    /// Sets the header columns from the stored cardInfoGroup, then applies the passed group to
    /// every card. Both callers pass the stored value, so the header and the cards agree.
    /// </summary>
    void Apply_CardInfoGroup(ListTypePlayerCardUI.CardInfoGroup group)
    {
        switch (cardInfoGroup)
        {
            case ListTypePlayerCardUI.CardInfoGroup.TypeA:
                {
                    UIUtil.SetActive(infoGroupA, true);
                    UIUtil.SetActive(infoGroupB, false);

                    UIUtil.SetActive(sprite_ActiveInfoBtn, false);
                }
                break;
            case ListTypePlayerCardUI.CardInfoGroup.TypeB:
                {
                    UIUtil.SetActive(infoGroupA, false);
                    UIUtil.SetActive(infoGroupB, true);

                    UIUtil.SetActive(sprite_ActiveInfoBtn, true);
                }
                break;
        }

        foreach (ListTypePlayerCardUI card in playerCards)
        {
            card.SetInfoGroup(group);
        }
    }


    /// <summary>
    /// 선택된 선수 리스트 얻어오기
    /// </summary>
    /// <param name="uIDs"></param>
    public bool GetSelPlayerUIDs(out List<int> uIDs)
    {
        // Always a new list, empty when nothing is checked; the return value tells whether it
        // holds any IDs.
        uIDs = new List<int>(playerCards.Count);

        foreach (ListTypePlayerCardUI c in playerCards)
        {
            if (c.isChecked)
                uIDs.Add(c.uniqueID);
        }

        return (0 < uIDs.Count) ? true : false;
    }



    public int GetSelPlayerCount()
    {
        int cnt = 0;
        foreach (ListTypePlayerCardUI c in playerCards)
        {
            if (c.isChecked)
                cnt++;
        }
        return cnt;
    }

    /// <summary>
    /// 멀티 선택해서 각 락 상태갯수를 파악함.
    /// </summary>
    /// <param name="locked"></param>
    /// <returns></returns>
    public int GetSelPlayerLuckCount(bool locked = true)
    {
        // Counts checked cards whose lock state equals locked. For example, with three checked
        // cards of which one is locked, true gives 1 and false gives 2.
        int cnt = 0;
        foreach (ListTypePlayerCardUI c in playerCards)
        {
            if (c.isChecked)
            {
                if (c.isLocked && locked)
                {
                    cnt++;
                }

                if (false == c.isLocked && false == locked)
                {
                    cnt++;
                }
            }
        }
        return cnt;
    }


    /// <summary>
    /// Counts cards that are both checked and flagged isRoster.
    /// </summary>
    public int GetSelPlayerRosterCount()
    {
        int cnt = 0;
        foreach (ListTypePlayerCardUI c in playerCards)
        {
            if (c.isChecked && c.isRoster)
            {
                cnt++;
            }
        }
        return cnt;
    }

    public int GetSelPlayerRecharterCount()
    {
        int cnt = 0;
        foreach (ListTypePlayerCardUI c in playerCards)
        {
            if (c.isChecked && c.isRecharter)
            {
                cnt++;
            }
        }
        return cnt;
    }

    /// <summary>
    /// Linear search for the first card with this uniqueID; returns null when none matches.
    /// </summary>
    ListTypePlayerCardUI FindPlayerCard(int uID)
    {
        foreach (ListTypePlayerCardUI card in playerCards)
        {
            if (card.uniqueID == uID)
            {
                return card;
            }
        }
        return null;
    }


    #region event

    /// <summary>
    /// Wired to each card by AddPlayer. With multi-select on, SelectCard_Radio flips only the
    /// clicked card; otherwise SelectCard_Toggle makes it the only checked card. Every click clears
    /// the all-check toggle, then the owner gets the card's new state.
    /// </summary>
    void OnClickPlayerCard(int uID)
    {
        if (isUseMultiSelect)
        {
            SelectCard_Radio(uID);
        }
        else
        {
            SelectCard_Toggle(uID);
        }

		SetAllCheckBtnState(false);

		if (onClickPlayerCard != null)
		{
            ListTypePlayerCardUI card = FindPlayerCard(uID);
            if (card != null)
                onClickPlayerCard(uID, card.isChecked);
		}
	}


	/// <summary>
	/// Flips the first card with this uniqueID and leaves the others unchanged.
	/// </summary>
	public void SelectCard_Radio(int uID)
	{
		foreach (ListTypePlayerCardUI p in playerCards)
		{
			if (p.uniqueID == uID)
			{
				p.SetCheckActive(!p.isChecked);
				break;
			}
		}
	}

	/// <summary>
	/// Checks the matching card and unchecks all others; an unknown ID unchecks every card.
	/// </summary>
	void SelectCard_Toggle(int uID)
	{
		foreach (ListTypePlayerCardUI p in playerCards)
		{
            p.SetCheckActive(p.uniqueID == uID ? true : false);
		}
	}


    /// <summary>
    /// 각 카드가 체크 됬을때. Call by CardUI
    /// </summary>
    void OnCheckPlayerCard()
    {
        // The all-check toggle is cleared at the first unchecked card and is never set true here.
        // The callback runs in every case.
        foreach (ListTypePlayerCardUI card in playerCards)
        {
            if (!card.isChecked)
            {
                toggle_AllCheck.value = false;      
                break;
            }
        }

        if (onCheckPlayerCard != null)
        {
            onCheckPlayerCard();
        }
    }

    public void OnClickSoundOk()
    {
    }

    public void OnClickSoundChoice()
    {
    }

    public void OnClickPlayerDetail(int uID)
    {
		if (onClickDetail != null)
		{
			onClickDetail(uID);
		}
	}

    /// <summary>
    /// The sound plays even when all-select is off. Otherwise every card copies
    /// toggle_AllCheck.value as it stands at call time.
    /// </summary>
    public void OnClickAllCheck()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);

        if (!isUseAllSelect)
            return;

        SetChildCheckBtnState(toggle_AllCheck.value);

        if (onAllCheck != null)
        {
            onAllCheck(toggle_AllCheck.value);
        }
    }

    /// <summary>
    /// Not gated by the all-select flag and plays no sound. It sets the cards, the toggle and the
    /// callback to the same state.
    /// </summary>
    public void AllCheck(bool active)
    {
        foreach (ListTypePlayerCardUI p in playerCards)
        {
            p.SetCheckActive(active);
        }

        SetAllCheckBtnState(active);

        if (onAllCheck != null)
        {
            onAllCheck(active);
        }
    }

    #region sortButton

    /// <summary>
    /// Header handlers pass their key to OnSort, so a repeat click on the same header flips the
    /// direction.
    /// </summary>
    public void OnClickSortTeam()
    {
        OnSort(PlayerListGroupUI.Type.Team);
    }

    public void OnClickSortYear()
    {
        OnSort(PlayerListGroupUI.Type.Year);
    }

    public void OnClickSortName()
    {
        OnSort(PlayerListGroupUI.Type.Name);
    }

    public void OnClickSortOverRall()
    {
        OnSort(PlayerListGroupUI.Type.OverRall);
    }

    public void OnClickSortEnchant()
    {
        OnSort(PlayerListGroupUI.Type.Enchant);
    }

    public void OnClickSortLevel()
    {
        OnSort(PlayerListGroupUI.Type.Level);
    }

    public void OnClickSortPosition()
    {
        OnSort(PlayerListGroupUI.Type.Position);
    }

    public void OnClickSortRecharter()
    {
        OnSort(PlayerListGroupUI.Type.Recharter);
    }

    public void OnClickSortTrainingPoint()
    {
        OnSort(PlayerListGroupUI.Type.TrainingPoint);
    }

    public void OnClickSortEquipCount()
    {
        OnSort(PlayerListGroupUI.Type.Equip);
    }

    public void OnClickSortSkillCount()
    {
        OnSort(PlayerListGroupUI.Type.SkillCount);
    }

    public void OnClickSortLock()
    {
        OnSort(PlayerListGroupUI.Type.Lock);
    }

    #endregion

    /// <summary>
    /// A new key sorts with lesser false, and the same key as last time flips the direction.
    /// isListRefresh first flips sortLesser so that the later flip cancels it: with sortLesser
    /// false, a refresh makes it true and lesser becomes false again, keeping the direction. The
    /// first call after Init always uses false.
    /// </summary>
    public void OnSort(PlayerListGroupUI.Type type, bool isListRefresh = false)
    {
        if (type == PlayerListGroupUI.Type.None)
            return;

        bool lesser = false;

        if (isListRefresh)
        {
            sortLesser = !sortLesser;
        }

        if (!isInitialize)
        {
            if (sortType == type)
                lesser = !sortLesser;
        }
        else
        {
            isInitialize = false;
        }

        Sort(type, lesser);
        SortBarListActive(type, lesser);
    }

    /// <summary>
    /// Resets every header to inactive, then highlights the entry at index (int)type. The type must
    /// be below the number of headers.
    /// </summary>
    public void SortBarListActive(PlayerListGroupUI.Type type, bool lesser)
    {
        foreach (PlayerListSortType p in uiSortTypeList)
        {
            p.Apply(false, false);
        }

        uiSortTypeList[(int)type].Apply(true, lesser);
    }

    /// <summary>
    /// Switches between TypeA and TypeB and applies the result to the header and to all cards.
    /// </summary>
    public void OnClickCardInfoGroup()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true);

        switch (cardInfoGroup)
        {
            case ListTypePlayerCardUI.CardInfoGroup.TypeA: 
                cardInfoGroup = ListTypePlayerCardUI.CardInfoGroup.TypeB;
                break;
            case ListTypePlayerCardUI.CardInfoGroup.TypeB:
                cardInfoGroup = ListTypePlayerCardUI.CardInfoGroup.TypeA;
                break;
        }

        Apply_CardInfoGroup(cardInfoGroup);
    }
    #endregion //event
}
