using System.Collections.Generic;
using UnityEngine;

namespace Manage
{
	public static partial class Utility
	{
		#region Team
		/// <summary>
		/// 팀ID 의 팀 번호(TeamGroup 열번호). 없으면 0.
		/// </summary>
		public static int GetTeamNoFromTeamID(int teamID)
		{
			TeamListData data = TeamListTBL.GetData(teamID);
			return (null != data) ? data.teamNo : 0;
		}

		/// <summary>
		/// 팀 번호의 팀 그룹(리그, 디비전, DH 사용 등).
		/// </summary>
		public static TeamGroupData GetTeamGroupData(int teamNo)
		{
			return (0 < teamNo) ? TeamGroupTBL.GetData(teamNo) : null;
		}

		public static string GetLeagueString(int league)
		{
			return GetString((league == (int)E_PROTOCOL_LEAGUE_TYPE.E_LEAGUE_TYPE_NATIONAL) ? 900402 : 900401);
		}

		public static string GetDivisionString(int division)
		{
			return GetString(900410 + division);
		}

		static UIAtlas LoadAtlas(string path)
		{
			GameObject go = Resources.Load<GameObject>(path);
			return (null != go) ? go.GetComponent<UIAtlas>() : null;
		}

		/// <summary>
		/// 팀 심볼 아틀라스(작은 로고).
		/// </summary>
		public static UIAtlas GetTeamSymbolAtlas()
		{
			return LoadAtlas("Atlas/TeamSymbol");
		}

		/// <summary>
		/// 스프라이트에 팀 심볼 아틀라스를 입혀 돌려준다(이름은 부르는 쪽이 정한다).
		/// </summary>
		public static UISprite GetTeamSymbolAtlas(UISprite sprite)
		{
			if (null != sprite)
				sprite.atlas = GetTeamSymbolAtlas();
			return sprite;
		}

		public static UIAtlas GetTeamSymbolAtlas_64()
		{
			return LoadAtlas("Atlas/TeamSymbol_64");
		}

		public static UISprite GetTeamSymbolAtlas_64(UISprite sprite)
		{
			if (null != sprite)
				sprite.atlas = GetTeamSymbolAtlas_64();
			return sprite;
		}

		/// <summary>
		/// 등급 엠블럼 아틀라스의 이름 스프라이트를 입힌다. 이름이 없으면 false.
		/// </summary>
		public static bool SetGradeEmblemAtlas(UISprite sprite, string name, UnitEnum.IconSize size = UnitEnum.IconSize.IconSize_64)
		{
			if (null == sprite || string.IsNullOrEmpty(name))
				return false;
			sprite.atlas = LoadAtlas("Atlas/GradeEmblem_" + size);
			sprite.spriteName = name;
			return true;
		}

		/// <summary>
		/// 순위 배경색: 1~3위는 금/은/동, 나머지는 회색.
		/// </summary>
		public static Color GetColorByRankBG(int rank)
		{
			switch (rank)
			{
				case 1: return new Color(255f / 255f, 196f / 255f, 0f);
				case 2: return new Color(176f / 255f, 184f / 255f, 196f / 255f);
				case 3: return new Color(196f / 255f, 120f / 255f, 64f / 255f);
			}
			return new Color(96f / 255f, 96f / 255f, 96f / 255f);
		}
		#endregion

		#region Player
		/// <summary>
		/// 선수(선수ID)의 주 포지션. 없으면 None.
		/// </summary>
		public static PlayerPosition GetPlayerMainPosition(int playerID)
		{
			PlayerData data = PlayerTBL.GetData(playerID);
			return (null != data) ? (PlayerPosition)data.mainPosition : PlayerPosition.None;
		}

		/// <summary>
		/// 투수 포지션(P, SP, RP, CP)인지.
		/// </summary>
		public static bool IsPitcherPosition(PlayerPosition pos)
		{
			return pos == PlayerPosition.P || pos == PlayerPosition.SP || pos == PlayerPosition.RP || pos == PlayerPosition.CP;
		}

		public static string GetPositionNameENG(PlayerPosition pos)
		{
			switch (pos)
			{
				case PlayerPosition.FB: return "1B";
				case PlayerPosition.SB: return "2B";
				case PlayerPosition.TB: return "3B";
				case PlayerPosition.None:
				case PlayerPosition.Max: return "-";
			}
			return pos.ToString();
		}

		/// <summary>
		/// 기록 이름(타자/투수 구분 접두어를 뺀 이름, 예: B_AVG -> AVG).
		/// </summary>
		public static string GetRecordName(UnitEnum.PlayerRecord type)
		{
			string name = type.ToString();
			return (2 < name.Length && '_' == name[1]) ? name.Substring(2) : name;
		}

		/// <summary>
		/// 경기 중인 선수의 모드 기록(시즌이면 시즌 누적 기록).
		/// </summary>
		public static IRecord GetRecord(Match.Player player)
		{
			if (null == player || null == player.playerBase)
				return null;
			return UtilityUI.GetRecordByMode(Match.Instance.gameMode, player.teamID, player.playerBase);
		}
		#endregion

		#region Contract (시즌 경기 전 재계약 확인)
		/// <summary>
		/// 계약이 끝난 선수: 대여 카드인데 남은 계약 경기가 없다.
		/// </summary>
		static bool IsContractEnd(PlayerBase player)
		{
			return null != player && player.isRentalCard && player.remainRecharter <= 0;
		}

		static List<PlayerBase> GetRosterPlayers(int rosterNo)
		{
			return Singleton<CardManager>.Inst.GetRosterPlayers(rosterNo);
		}

		static List<PlayerBase> GetTeamPlayers(Match.TeamInfo team)
		{
			List<PlayerBase> list = new List<PlayerBase>();
			if (null != team && null != team.players)
			{
				foreach (PlayerBase player in team.players)
				{
					if (null != player)
						list.Add(player);
				}
			}
			return list;
		}

		static bool GetRecharterPlayerList(List<PlayerBase> players, int maxCount, out List<PlayerBase> list, out int totalCost)
		{
			list = new List<PlayerBase>();
			totalCost = 0;
			foreach (PlayerBase player in players)
			{
				if (maxCount <= list.Count)
					break;
				if (!IsContractEnd(player))
					continue;
				list.Add(player);
				totalCost += Manage.App.Recharter.GetRecharterMoney(player);
			}
			return 0 < list.Count;
		}

		/// <summary>
		/// 로스터에서 계약이 끝난 선수(최대 maxCount 명)와 그 재계약 비용 합. 대상이 있으면 true.
		/// </summary>
		public static bool GetRecharterPlayerList(int rosterNo, int maxCount, out List<PlayerBase> list, out int totalCost)
		{
			return GetRecharterPlayerList(GetRosterPlayers(rosterNo), maxCount, out list, out totalCost);
		}

		public static bool GetRecharterPlayerList(Match.TeamInfo team, int maxCount, out List<PlayerBase> list, out int totalCost)
		{
			return GetRecharterPlayerList(GetTeamPlayers(team), maxCount, out list, out totalCost);
		}

		public static bool IsExistsContractEndPlayer(int rosterNo)
		{
			return GetRosterPlayers(rosterNo).Exists(IsContractEnd);
		}

		public static bool IsExistsContractEndPlayer(Match.TeamInfo team)
		{
			return GetTeamPlayers(team).Exists(IsContractEnd);
		}

		/// <summary>
		/// 더는 재계약할 수 없게 된(재계약 횟수를 다 쓴) 계약 만료 선수가 로스터에 있는지.
		/// </summary>
		public static bool IsExistsDiscardedPlayer(int rosterNo)
		{
			return GetRosterPlayers(rosterNo).Exists(p => IsContractEnd(p) && p.isMaxRecharter);
		}
		#endregion

		#region Item
		/// <summary>
		/// 그 효과 종류의 내 아이템들(없으면 빈 목록).
		/// </summary>
		public static List<ItemData> GetMyItemList(ITEM_EFFECT_CATEGORY category)
		{
			List<ItemData> list;
			if (!Singleton<ItemManager>.Inst.GatherItemByEffCategory((int)category, out list) || null == list)
				list = new List<ItemData>();
			return list;
		}
		#endregion
	}
}
