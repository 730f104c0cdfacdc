/*
 * Fills one lineup slot with a player's card, slot number, position label, record and stamina bar.
 * Apply does this only when it gets a non-null player info. The card child it obtains through
 * UIUtil.GetPrefab is the source of playerBase, uniqueID and playerID, so these read null or 0
 * until Apply has run with a player. Card clicks reach onClickCard, which the owning list sets to
 * its own relay.
 */
using UnityEngine;

public class LineupViewCardItemUI : UIBase
{
	public dgOnUIEventArg1 onClickCard;
	public dgOnUIEventArg1 onPressCard;
		
	[SerializeField] UILabel label_LineupPosition = null;
	[SerializeField] UILabel label_SlotNo = null;
	[SerializeField] UISprite label_SlotNoBG = null;
	[SerializeField] UILabel label_Record = null;
	[SerializeField] UIProgressBar uiStamina = null;

	[SerializeField] GameObject goCardRoot = null;
	[SerializeField] GameObject prefab_Card = null;
	/// <summary>
	/// Set only by SetCard; stays null if GetPrefab returns nothing, and then the three properties
	/// below fall back to null or 0.
	/// </summary>
	CardUI uiCard = null;

	public PlayerBase playerBase { get { return null != uiCard ? uiCard.playerBase : null; }}
	public int uniqueID { get { return null != uiCard ? uiCard.uniqueID : 0; }}
	public int playerID { get { return null != uiCard ? uiCard.playerID : 0; }}

    /// <summary>
    /// A null playerInfo changes nothing, so the slot keeps whatever the previous Apply drew.
    /// Stamina is asked for only in season views of a pitcher lineup, and bClickable false detaches
    /// the card's click callback.
    /// </summary>
    public void Apply(LineupBoxSetInfo setInfo, LineupView.IPlayerInfo playerInfo, bool bSeason, bool bClickable = true)
    {
		if(null != playerInfo)
		{
			SetLineupInfo(setInfo, playerInfo.playerBase);
			SetNameDeco(setInfo, playerInfo.playerBase);
			SetCard(playerInfo.playerBase, bSeason, bClickable);
			SetRecord(playerInfo);
			SetStamina(playerInfo, bSeason && setInfo.isPitcherType);
		}
	}

	public void SetSelected(LineupBoxSetInfo setInfo)
	{
		// The highlight is cleared first, so a card whose ID left setInfo.selPlayers loses its
		// mark even when the early return below is taken.
		if(null != uiCard)
			uiCard.SetSelected(false, Card.SelectType.Dest);

		if(uniqueID <= 0)
			return;
		
		// uiCard is set here, since uniqueID is 0 until a card has been created.
		uiCard.SetSelected(setInfo.selPlayers.Contains(uniqueID), Card.SelectType.Dest);
	}

    #region Control Function
    private void SetCard(PlayerBase player, bool bSeason, bool bClickable)
	{
		uiCard = UIUtil.GetPrefab<SmallCardItem>(goCardRoot, prefab_Card, false);
		if(null != uiCard)
		{
			uiCard.Apply(player);
			uiCard.SetConditionActive(bSeason);
			if(bClickable)
			{
				uiCard.onClickUID = OnClickCard;
			}
			else
			{
				uiCard.onClickUID = null;
			}
		}
	}

	private void SetRecord(LineupView.IPlayerInfo playerInfo)
	{
		UIUtil.SetLabel(label_Record, playerInfo.record, null); 
	}

	private void SetStamina(LineupView.IPlayerInfo playerInfo, bool bActive)
	{
		// The bar is visible only when bActive is true and the player is a pitcher. With bActive
		// true and a non-pitcher, the value is still written but the bar stays hidden.
		UIUtil.SetActive(uiStamina, (true == bActive && playerInfo.playerBase.isPitcher)); 

		if(null != uiStamina && true == bActive)
		{
			uiStamina.value = playerInfo.stamina; 
		}
	}

	private void SetLineupInfo(LineupBoxSetInfo setInfo, PlayerBase player)
	{
		// A pitcher shows pitcherIndex+1 in the pitcher view and batterIndex+1 otherwise, but the
		// position label always comes from pitcherIndex. For example, pitcherIndex 5 in the
		// pitcher view shows slot "6" and the string for case 5 below.
		if(true == player.IsPitcher())
		{
			if(setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher)
				UIUtil.SetLabel(label_SlotNo, (player.pitcherIndex + 1).ToString(), null);
			else
				UIUtil.SetLabel(label_SlotNo, (player.batterIndex + 1).ToString(), null);
			UIUtil.SetLabel(label_LineupPosition, GetLineupItemPitcherName(player.pitcherIndex), null);
		}
		else
		{
			UIUtil.SetLabel(label_SlotNo, (player.batterIndex + 1).ToString(), null);
			UIUtil.SetLabel(label_LineupPosition, Manage.Utility.GetPositionNameENG(player.batterPosition), null);
		}
	}

	private void SetNameDeco(LineupBoxSetInfo setInfo, PlayerBase player)
	{
		// Indices are zero-based. Pitchers 0 to 4 and batters 0 to 8 get a visible slot badge,
		// with the position label moved to x=7 beside it. Higher indices hide the badge and move
		// the label back to x=0; for example, batterIndex 9 hides it.
		if(true == player.IsPitcher())
		{
			if(player.pitcherIndex < 5)
			{
				UIUtil.SetActive(label_SlotNoBG, true);
				UIUtil.SetActive(label_SlotNo, true);
				if(null != label_LineupPosition)
				{
					label_LineupPosition.transform.localPosition = new Vector3(7,1,0);	
				}
			}
			else
			{
				UIUtil.SetActive(label_SlotNoBG, false);
				UIUtil.SetActive(label_SlotNo, false);
				if(null != label_LineupPosition)
				{
					label_LineupPosition.transform.localPosition = new Vector3(0,1,0);	
				}
			}
		}
		else
		{
			if(player.batterIndex < 9)
			{
				UIUtil.SetActive(label_SlotNoBG, true);
				UIUtil.SetActive(label_SlotNo, true);
				if(null != label_LineupPosition)
				{
					label_LineupPosition.transform.localPosition = new Vector3(7,1,0);	
				}
			}
			else
			{
				UIUtil.SetActive(label_SlotNoBG, false);
				UIUtil.SetActive(label_SlotNo, false);
				if(null != label_LineupPosition)
				{
					label_LineupPosition.transform.localPosition = new Vector3(0,1,0);	
				}
			}
		}
	}

	/// <summary>
	/// Indices 0 to 4 share one string ID, and 5 to 10 each get their own. Any other index,
	/// including a negative one, yields "--".
	/// </summary>
	public string GetLineupItemPitcherName(int slotIndex)
	{
		switch (slotIndex)
		{
			case 0: case 1: case 2: case 3: case 4: return Manage.Utility.GetString(900026);
			case 5: return Manage.Utility.GetString(900034);
			case 6: return Manage.Utility.GetString(900035);
			case 7: return Manage.Utility.GetString(900036);
			case 8: return Manage.Utility.GetString(900037);
			case 9: return Manage.Utility.GetString(900038);
			case 10: return Manage.Utility.GetString(900028);
			default: return "--";
        }
    }
 	#endregion

    #region EventDelegate
	/// <summary>
	/// Installed as the card's onClickUID, so a card click passes the card's unique ID on to
	/// onClickCard; nothing happens when no listener is set.
	/// </summary>
	private void OnClickCard(int uID)
	{
		if(null != onClickCard)
		{
			onClickCard(uID);
		}
	}

	private void OnPressCard(int uID)
	{
		if(null != onPressCard)
		{
			onPressCard(uID);
		}
	}
	#endregion EventDelegate
}
