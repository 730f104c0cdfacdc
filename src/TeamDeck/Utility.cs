using System.Collections.Generic;
using UnityEngine;

namespace TeamDeck
{
	/// <summary>
	/// 팀 덱 판정: 덱마다 조건(Terms)을 만족하는 선수가 필요수량(count) 이상 라인업에 있으면 덱이
	/// 살아 있고, 조건을 만족하는 선수는 덱의 추가 능력치를 받는다.
	/// </summary>
	public static class Utility
	{
		public static readonly GroupType[] deckGroups = { GroupType.Year, GroupType.Team, GroupType.PlayerKind, GroupType.Enchant };

		public static TeamDeckData FindTeamDeck(int uID)
		{
			return (0 < uID) ? TeamDeckTBL.GetData(uID) : null;
		}

		/// <summary>
		/// 이 선수가 덱의 조건을 만족하는지
		/// </summary>
		public static bool IsEnableAtPlayer(int deckID, PlayerBase player)
		{
			TeamDeckData data = FindTeamDeck(deckID);
			if (null == data || null == player || null == data.deckTerms)
				return false;
			return data.deckTerms.IsSatisfy(new PlayerInfo(player));
		}

		static int CountSatisfy(TeamDeckData data, IEnumerable<PlayerBase> players)
		{
			int count = 0;
			foreach (PlayerBase player in players)
			{
				if (null != player && data.deckTerms.IsSatisfy(new PlayerInfo(player)))
					++count;
			}
			return count;
		}

		public static bool IsEnable(TeamDeckData data, IEnumerable<PlayerBase> players)
		{
			return null != data && null != data.deckTerms && data.deckTerms.count <= CountSatisfy(data, players);
		}

		/// <summary>
		/// 등록된 덱이 모두 이 로스터의 라인업으로 살아 있는지 (등록된 덱이 없으면 true)
		/// </summary>
		public static bool IsEnableAtRoster(IDs ids, int rosterNo)
		{
			Roster roster = Singleton<RosterManager>.Inst.FindRoster(rosterNo);
			if (null == roster)
				return false;

			List<PlayerBase> players = roster.GetLineupPlayers();
			foreach (GroupType type in deckGroups)
			{
				if (!ids.IsValid(type))
					continue;
				if (!IsEnable(FindTeamDeck(ids[type]), players))
					return false;
			}
			return true;
		}

		/// <summary>
		/// 경기 팀의 덱 능력치: 살아 있는 덱마다 조건을 만족하는 선수에게 덱의 추가 능력치를 준다.
		/// </summary>
		public static void ApplyTeamDeck(Match.TeamInfo team)
		{
			if (null == team || null == team.players)
				return;

			foreach (PlayerBase player in team.players)
			{
				if (null == player || null == player.deckStatus.stats) continue;
				for (int i = 0; i < player.deckStatus.stats.Length; ++i)
					player.deckStatus.stats[i] = 0;
			}

			foreach (GroupType type in deckGroups)
			{
				if (!team.teamDeckIDs.IsValid(type))
					continue;

				TeamDeckData data = FindTeamDeck(team.teamDeckIDs[type]);
				if (!IsEnable(data, team.players))
					continue;

				foreach (PlayerBase player in team.players)
				{
					if (null == player || null == player.deckStatus.stats || !data.deckTerms.IsSatisfy(new PlayerInfo(player)))
						continue;
					int[] stats = player.deckStatus.stats;
					for (int i = 0; i < stats.Length && i < (int)PlayerAddStat.Max; ++i)
						stats[i] += data[(PlayerAddStat)i];
				}
			}
		}
	}
}
