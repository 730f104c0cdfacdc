/*
 * Fills the all-star roster cards for one team. Apply resolves the team through the TeamManager
 * and, for each card, looks up the all-star entry for that card's position. It shows the matching
 * team player, flagged by whether the entry has a positive uniqueID.
 */
using UnityEngine;
using Season;
using Match;
using Unit;

public class SeasonAllStarTeamRosterUI : UIBase
{
	[SerializeField] private SeasonAllStarPlayerItemUI[] uiPlayers;

	public override void Init()
	{
		base.Init();

		foreach(SeasonAllStarPlayerItemUI ui in uiPlayers)
		{
			if(ui != null)
			{
				ui.Init();
			}
		}
	}

	public override void Clear()
	{
		foreach(SeasonAllStarPlayerItemUI ui in uiPlayers)
		{
			if(ui != null)
			{
				ui.Clear();
			}
		}

		base.Clear();
	}

	/// <summary>
	/// Returns false without touching any card when the team ID is unknown; a card with no matching
	/// entry is left unchanged.
	/// </summary>
	public bool Apply(AllStarTeam asTeam, Match.TeamManager teamMgr)
	{
		TeamInfo teamInfo = teamMgr.GetTeam(asTeam.teamID);
		if(teamInfo == null) return false;

		foreach(SeasonAllStarPlayerItemUI ui in uiPlayers)
		{
			if(ui != null)
			{
				AllStarPlayer tempPlayer = GetAllStarPlayer(asTeam, ui.playerPosition);

				if(tempPlayer != null)
				{
					ui.Apply(teamInfo.FindPlayer(tempPlayer.playerID), (tempPlayer.uniqueID > 0) ? true : false);
				}
			}
		}

		return true;
	}

	#region 포지션별 검색

	/// <summary>
	/// Non-pitcher slots need an exact position match. Any pitcher slot takes the first
	/// pitcher-position entry with lineup 0, so SP, RP and CP cards all resolve to that same entry.
	/// Finding no match asserts and returns null.
	/// </summary>
	private AllStarPlayer GetAllStarPlayer(AllStarTeam asTeam, PlayerPosition pos)
	{
		// 1. 포지션은 동일해야 됨
		// 2. 투수타입(SP, RP, CP)일경우 라인업이 0인 투수를 사용함
		foreach(AllStarPlayer player in asTeam.players)
		{
			if(player != null)
			{
				if(!Manage.Utility.IsPitcherPosition(pos))
				{
					if(pos == player.position)
					{
						return player;
					}
				}
				else
				{
					if(Manage.Utility.IsPitcherPosition(player.position) && player.lineup == 0)
					{
						return player;
					}
				}
			}
		}

		App.Utility.Assert(false);
		return null;
	}

	#endregion
}
