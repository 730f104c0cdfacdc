/*
 * Shows a read-only preview of a team's lineup, with pitcher and batter tabs, one card per slot
 * and detail panels for the selected player. Open activates the box and calls Apply, which stores
 * the team and fills the cards once by position and index. Refresh then syncs the toggle group,
 * the visible card group and the default selection. Card clicks from either list go to
 * OnClickCard, which highlights the card and fills the base and stat panels. setInfo is created in
 * Init and nulled in Clear, so Apply and the tab handlers need Init to have run first.
 */
using UnityEngine;
using Unit;

public class SeasonAllStarTeamPreviewBoxUI : UIBase
{
	public enum eTabType
	{
		Pitcher,
		Batter,
	}

	[SerializeField] private GameObject goPitcherGroup;
	[SerializeField] private GameObject goBatterGroup;

	[SerializeField] private SeasonAllStarPlayerItemUI[] pitcherCardList;
	[SerializeField] private SeasonAllStarPlayerItemUI[] batterCardList;
	[SerializeField] private PlayerBaseUI uiPlayerBase;
	[SerializeField] private PlayerStatUI uiPlayerStat;
	[SerializeField] private PlayerBuffStatUI uiPlayerBuffStat;


	public LineupToggleGroupUI uiToggleGroup;


	/// <summary>
	/// Holds the current tab and selection mode; it is also handed to the toggle group.
	/// </summary>
	public LineupBoxSetInfo setInfo { get; private set; }

	public Match.TeamInfo teamInfo { get; private set; }

	public PlayerBase selPlayer { get; private set; }

	#region Override Method

	public override void Init()
	{
		base.Init();

		setInfo = new LineupBoxSetInfo(LineupView.ContentsType.Preview, false, LineupBoxSetInfo.SelectType.Only);

		teamInfo = null;

		// Both card lists get the same click and press handlers, so a click in either list goes
		// through OnClickCard.
		foreach(SeasonAllStarPlayerItemUI ui in pitcherCardList)
		{
			if(ui != null)
			{
				ui.Init();
				ui.onClickCard = OnClickCard;
				ui.onPressCard = OnPressCard;
			}
		}

		foreach(SeasonAllStarPlayerItemUI ui in batterCardList)
		{
			if(ui != null)
			{
				ui.Init();
				ui.onClickCard = OnClickCard;
				ui.onPressCard = OnPressCard;
			}
		}

		if(uiToggleGroup != null)
		{
			uiToggleGroup.Init();
		}

		SetStaticUI();
	}

	public override void Clear()
	{
		foreach (SeasonAllStarPlayerItemUI ui in pitcherCardList)
		{
			if (ui != null)
			{
				ui.Clear();
			}
		}

		foreach (SeasonAllStarPlayerItemUI ui in batterCardList)
		{
			if (ui != null)
			{
				ui.Clear();
			}
		}

		setInfo = null;
		teamInfo = null;

		base.Clear();
	}

	/// <summary>
	/// Plays the cancel sound and hides the box rather than destroying it.
	/// </summary>
	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);

		SetActive(false);

		return true;
	}

	#endregion

	/// <summary>
	/// isPitcher picks the starting tab. Cards are filled before Refresh so that the default
	/// selection finds cards already applied.
	/// </summary>
	public void Apply(Match.TeamInfo team, bool isPitcher)
	{
		this.teamInfo = team;

		setInfo.SetLineupType(isPitcher);

		SetLineupPlayerData();

		Refresh();
	}

	public void Refresh()
	{
		SetToggleGroup(setInfo);

		SetActiveByLineupObject(setInfo);

		SetDefaultSelPlayer();
	}


	public void OnClose()
	{
		SetActive(false);
	}

	public void OnClickPitcher()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		OnChange_Lineup(LineupBoxSetInfo.LineupType.Pitcher);
	}

	public void OnClickBatter()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		OnChange_Lineup(LineupBoxSetInfo.LineupType.Batter);
	}


	/// <summary>
	/// Ignores a click on the tab already shown. Otherwise it switches the tab, resets the
	/// selection mode and refreshes, which reselects that tab's default player.
	/// </summary>
	private void OnChange_Lineup(LineupBoxSetInfo.LineupType type)
	{
		if(setInfo.lineupType == type) return;

		setInfo.SetLineupType(type);

		if(setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher)
		{
			setInfo.SetSelectType(LineupBoxSetInfo.SelectType.None);
		}
		else
		{
			setInfo.SetSelectType(LineupBoxSetInfo.SelectType.None);
		}

		Refresh();
	}

	private void OnClickCard(int nPlayerID)
	{
		foreach(SeasonAllStarPlayerItemUI ui in pitcherCardList)
		{
			// Marks only cards whose playerID equals the clicked one and clears the mark on every
			// other card in both lists.
			ui.SetSelected(ui.playerID == nPlayerID, Card.SelectType.Dest);
		}

		foreach(SeasonAllStarPlayerItemUI ui in batterCardList)
		{
			ui.SetSelected(ui.playerID == nPlayerID, Card.SelectType.Dest);
		}

		// When no player is found, the base panel keeps its previous player, but the stat panel is
		// still applied with null.
		selPlayer = teamInfo == null ? null : teamInfo.FindPlayer(nPlayerID);

		SetSelectedPlayerBase(selPlayer);

		SetSelectedPlayerStat(selPlayer);
	}

	private void OnPressCard(int nPlayerID)
	{
	}


	private void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_TogPitcher", 925201);
		UIUtil.SetLabel(transform, "Label_TogBatter", 925202);
		UIUtil.SetLabel(transform, "Label_Bench", 925241);
	}

	private void SetToggleGroup(LineupBoxSetInfo _setInfo)
	{
		if(uiToggleGroup != null)
		{
			uiToggleGroup.Apply(_setInfo);
		}
	}

	private void SetActiveByLineupObject(LineupBoxSetInfo _setInfo)
	{
		UIUtil.SetActive(goPitcherGroup, _setInfo.isPitcherType);
		UIUtil.SetActive(goBatterGroup, !_setInfo.isPitcherType);
	}

	/// <summary>
	/// Fills each card with the team player whose position matches. For pitchers and
	/// PlayerPosition.Max batter cards, that player's index must also be the next one in that
	/// position's sequence.
	/// </summary>
	private void SetLineupPlayerData()
	{
		if(teamInfo == null) return;

		// 투수
		PlayerBase[] pitchers = teamInfo.GetLineupPitchers();
		if(pitchers != null)
		{
			// Each counter advances after a match, so cards of one position take consecutive
			// indexes in list order. The first SP card gets pitcherIndex 0 and the next gets 1; RP
			// cards start at 5 and CP cards at 10.
			int startSPIndex = 0;
			int startRPIndex = 5;								// 5 ~
			int startCPIndex = startRPIndex + 6 - 1;			// 10

			foreach(SeasonAllStarPlayerItemUI card in pitcherCardList)
			{
				if(card != null)
				{
					// 포지션 별로 매칭
					foreach(PlayerBase pitcher in pitchers)
					{
						if(card.playerPosition != pitcher.pitcherPosition)
						{
							continue;
						}

						if(card.playerPosition == PlayerPosition.SP)
						{
							if (startSPIndex == pitcher.pitcherIndex)
							{
								++startSPIndex;

								card.Apply(pitcher);

								break;
							}
						}
						else if(card.playerPosition == PlayerPosition.RP)
						{
							if (startRPIndex == pitcher.pitcherIndex)
							{
								++startRPIndex;

								card.Apply(pitcher);

								break;
							}
						}
						else if(card.playerPosition == PlayerPosition.CP)
						{
							if (startCPIndex == pitcher.pitcherIndex)
							{
								++startCPIndex;
							
								card.Apply(pitcher);

								break;
							}
						}
					}
				}
			}
		}

		// 타자
		PlayerBase[] batters = teamInfo.GetLineupBatters();		// 0~8번 라인업
		if(batters != null)
		{
			
			int startPOSIndex = 9;		// 9 ~
			
			foreach(SeasonAllStarPlayerItemUI card in batterCardList)
			{
				if(card != null)
				{
					foreach(PlayerBase batter in batters)
					{
						// 포지션 별로 매칭
						if(card.playerPosition != batter.batterPosition)
						{
							continue;
						}

						// A batter card for a real position takes the first batter of that
						// position. PlayerPosition.Max cards need batterIndex 9, then 10 and so
						// on, in card order.
						if(card.playerPosition == PlayerPosition.Max)
						{
							if (startPOSIndex != batter.batterIndex)
							{
								continue;
							}

							++startPOSIndex;
						}

						card.Apply(batter);

						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Selects lineup pitcher 0 on the pitcher tab or lineup batter 3 on the batter tab; nothing is
	/// selected when that slot is empty.
	/// </summary>
	private void SetDefaultSelPlayer()
	{
		if(teamInfo == null) return;

		if(setInfo.isPitcherType)
		{
			PlayerBase tempPitcher = teamInfo.GetLineupPitcher(0);
			if(tempPitcher != null)
			{
				OnClickCard(tempPitcher.playerID);
			}
		}
		else
		{
			PlayerBase tempBatter = teamInfo.GetLineupBatter(3);
			if(tempBatter != null)
			{
				OnClickCard(tempBatter.playerID);
			}
		}
	}

	private void SetSelectedPlayerBase(PlayerBase player)
	{
		if(player != null)
		{
			uiPlayerBase.Apply(player);
		}
	}

	private void SetSelectedPlayerStat(PlayerBase player)
	{
		// Sets stat slots 0 to 6 for the current tab before applying the player, so the same panel
		// shows either pitching or batting stats.
		int _index = 0;

		if(setInfo.isPitcherType)
		{
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.P_Control);
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.P_Movement);
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.P_Power);
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.P_Speed);
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.P_Stamina);
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.P_Spirits);
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.P_Recovery);
		}
		else
		{
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.B_LContact);
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.B_RContact);
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.B_Power);
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.B_Eye);
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.B_Speed);
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.B_Defense);
			uiPlayerStat.SetType(_index++, UnitEnum.PlayerStat.B_Throw);
		}
		
		uiPlayerStat.Apply(player);
	}

	/// <summary>
	/// Returns the box, or null when ActiveUI fails, in which case nothing is applied.
	/// </summary>
	public static SeasonAllStarTeamPreviewBoxUI Open(Match.TeamInfo team, bool bPitcher)
	{
		SeasonAllStarTeamPreviewBoxUI teamPreviewBoxUI = MainUI.ActiveUI<SeasonAllStarTeamPreviewBoxUI> (UI.SeasonAllStarTeamPreviewBoxUI, 
		                                     new UIResc ("Season/SeasonAllStarTeamPreviewBoxUI"), true, false);
		
		if(teamPreviewBoxUI != null)
		{
			teamPreviewBoxUI.SetActive(true);
			teamPreviewBoxUI.Apply(team, bPitcher);
		}

		return teamPreviewBoxUI;
	}
}
