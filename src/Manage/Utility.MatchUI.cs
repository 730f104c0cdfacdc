using UnityEngine;

namespace Manage
{
	/// <summary>
	/// Helpers of the match screens: positions, pitches, teams, nations, stadiums.
	/// </summary>
	public static partial class Utility
	{
		/// <summary>
		/// The position's name in the user's language (strings 900052.. as the lineup view uses them;
		/// pitcher roles by their English short name).
		/// </summary>
		public static string GetPositionName(PlayerPosition pos)
		{
			switch (pos)
			{
				case PlayerPosition.DH: return GetString(900052);
				case PlayerPosition.C:  return GetString(900053);
				case PlayerPosition.FB: return GetString(900054);
				case PlayerPosition.SB: return GetString(900055);
				case PlayerPosition.TB: return GetString(900056);
				case PlayerPosition.SS: return GetString(900057);
				case PlayerPosition.LF: return GetString(900058);
				case PlayerPosition.CF: return GetString(900059);
				case PlayerPosition.RF: return GetString(900060);
			}
			return GetPositionNameENG(pos);
		}

		/// <summary>
		/// A lineup pitcher's slot name: 0~4 starters (SP1~SP5), 5~9 relievers (RP1~RP5), 10 closer.
		/// </summary>
		public static string GetLineupPositionPitcherName(int pitcherIdx)
		{
			if (pitcherIdx < 0) return "-";
			if (pitcherIdx < 5) return "SP" + (pitcherIdx + 1);
			if (pitcherIdx < 10) return "RP" + (pitcherIdx - 4);
			if (pitcherIdx == 10) return "CP";
			return "P";
		}

		/// <summary>
		/// An all-star pitcher's slot name: the staff has no rotation, so just the order (P1, P2...).
		/// </summary>
		public static string GetAllStarPositionPitcherName(int pitcherIdx)
		{
			return (pitcherIdx < 0) ? "-" : "P" + (pitcherIdx + 1);
		}

		/// <summary>
		/// A pitch's name (string 929500 + pitch ID) in the user's language, else "P" and the ID.
		/// </summary>
		public static string GetPitchTypeString(int pitchID)
		{
			string text = AppString.GetString(929500 + pitchID, (int)GameSetting.Language);
			return string.IsNullOrEmpty(text) ? "P" + pitchID : text;
		}

		/// <summary>
		/// The nation flag sprite ("Nation_" and the nation code).
		/// </summary>
		public static void SetNationIcon(UISprite sprite, int nation)
		{
			if (sprite == null) return;
			UIUtil.SetSprite(sprite, "Nation_" + nation);
		}

		public static TeamListData GetTeamListData(int teamID)
		{
			return TeamListTBL.GetData(teamID);
		}

		public static StadiumData GetStadiumData(int stadiumID)
		{
			return StadiumTBL.GetData(stadiumID);
		}

		/// <summary>
		/// A team's name by its team number (the team group): the team name in Korean, the common
		/// name in English, short or full.
		/// </summary>
		public static string GetTeamName(byte teamNo, UnitEnum.Language language, UnitEnum.Length length)
		{
			TeamGroupData groupData = TeamGroupTBL.GetData(teamNo);
			if (groupData == null) return string.Empty;

			int stringID;
			if (language == UnitEnum.Language.English)
				stringID = (length == UnitEnum.Length.Short) ? groupData.commonNameShortNo : groupData.commonNameFullNo;
			else
				stringID = (length == UnitEnum.Length.Short) ? groupData.teamNameShortNo : groupData.teamNameFullNo;
			return GetString(stringID);
		}
	}
}
