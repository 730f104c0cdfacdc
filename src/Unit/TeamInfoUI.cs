/*
 * Shows a team on a frame of UnitSub.TeamBase parts. Every Apply overload reduces its team type to
 * an ID and an optional name, and ApplyTeam sets the name, symbol sprite and main colour from the
 * team tables. Sub and symbol colours, user name, nation and the user-team marker are set only by
 * their own calls. FindUIs can fill the parts by child name when the frame isn't wired in the
 * inspector.
 */
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A team's name, symbol, emblem and colours (looked up from the team ID), with the user's name
	/// and nation for a user team. Parts not assigned are skipped.
	/// </summary>
	public class TeamInfoUI : UIBase
	{
		[SerializeField] public UnitSub.TeamBase teamBase;
		[SerializeField] public UILabel label_UserName;
		[SerializeField] public UISprite sprite_UserNation;
		[SerializeField] public GameObject go_IsUserTeam;

		/// <summary>
		/// The base parts are found by their child names.
		/// </summary>
		public void FindUIs()
		{
			// Each lookup overwrites the reference already held, so parts wired in the inspector
			// are replaced by whatever the search returns.
			if (teamBase == null) teamBase = new UnitSub.TeamBase();
			teamBase.label_TeamName = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_TeamName");
			teamBase.sprite_TeamSymbol = GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_TeamSymbol");
			teamBase.texture_TeamEmblem = GameObjectUtil.FindChildComponentByName<UITexture>(transform, "Texture_TeamEmblem");
			teamBase.widget_TeamColor = GameObjectUtil.FindChildComponentByName<UIWidget>(transform, "Widget_TeamColor");
			teamBase.widget_TeamSubColor = GameObjectUtil.FindChildComponentByName<UIWidget>(transform, "Widget_TeamSubColor");
			teamBase.widget_TeamSymbolColor = GameObjectUtil.FindChildComponentByName<UIWidget>(transform, "Widget_TeamSymbolColor");
			label_UserName = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_UserName");
		}

		public void Apply(Match.TeamInfo team)
		{
			if (team == null) return;
			ApplyTeam(team.teamID, team.teamName);
		}

		public void Apply(Season.Team team)
		{
			if (team == null) return;
			// Season teams pass no name, so they always show the table name.
			ApplyTeam(team.teamID, null);
		}

		public void Apply(Versus.MatchTeam team)
		{
			if (team == null) return;
			ApplyTeam(team.teamID, team.teamName);
		}

		/// <summary>
		/// A given team name (a user's team) is shown as it is; otherwise the table's name in the
		/// frame's language and length.
		/// </summary>
		void ApplyTeam(int teamID, string teamName)
		{
			if (teamBase == null) return;
			// An empty name falls back the same way as null.
			if (string.IsNullOrEmpty(teamName))
				teamName = GetTeamName(teamID, teamBase.enum_Language, teamBase.enum_TeamName);
			UIUtil.SetLabel(teamBase.label_TeamName, teamName);

			// The frame's stored symbol kind is passed back in, and the main colour is drawn fully
			// opaque.
			SetTeamSymbolFromTeamID(teamID, teamBase.enum_Symbol);
			SetTeamColorFromTeamID(teamID, 1.0f);
		}

		static string GetTeamName(int teamID, UnitEnum.Language language, UnitEnum.Length length)
		{
			TeamListData listData = TeamListTBL.GetData(teamID);
			TeamGroupData groupData = (listData != null) ? TeamGroupTBL.GetData(listData.teamNo) : null;
			if (groupData == null) return string.Empty;

			int stringID;
			// English picks the common name IDs and every other language the team name IDs. Short
			// picks the short form and any other length the full one.
			if (language == UnitEnum.Language.English)
				stringID = (length == UnitEnum.Length.Short) ? groupData.commonNameShortNo : groupData.commonNameFullNo;
			else
				stringID = (length == UnitEnum.Length.Short) ? groupData.teamNameShortNo : groupData.teamNameFullNo;
			return Manage.Utility.GetString(stringID);
		}

		static TeamGroupData GetGroupData(int teamID)
		{
			TeamListData listData = TeamListTBL.GetData(teamID);
			// Returns null when the ID has no list row or its teamNo has no group row.
			return (listData != null) ? TeamGroupTBL.GetData(listData.teamNo) : null;
		}

		static void SetColor(UIWidget widget, int colorID, float alpha)
		{
			if (widget == null) return;
			TeamColorData colorData = TeamColorTBL.GetData(colorID);
			if (colorData == null) return;
			Color color = colorData.color;
			// Only the alpha is replaced: a table colour with alpha 1 and an argument of 0.5 gives
			// the same RGB at half opacity.
			color.a = alpha;
			widget.color = color;
		}

		public void SetTeamSymbolFromTeamID(int teamID, UnitEnum.TeamSymbol symbol)
		{
			SetTeamSymbolFromTeamID(teamID, symbol, false);
		}

		/// <summary>
		/// The symbol sprite of the team; bWhite shows it in white instead of the team's symbol colour.
		/// </summary>
		public void SetTeamSymbolFromTeamID(int teamID, UnitEnum.TeamSymbol symbol, bool bWhite)
		{
			if (teamBase == null || teamBase.sprite_TeamSymbol == null) return;
			// The kind is stored before the team lookup, so it changes even when the ID is not
			// found.
			teamBase.enum_Symbol = symbol;
			TeamListData listData = TeamListTBL.GetData(teamID);
			if (listData == null) return;
			UIUtil.SetSprite(teamBase.sprite_TeamSymbol, listData.teamSymbol, false);
			// White replaces the sprite's colour after the sprite is set; without bWhite the
			// colour is left as it was.
			if (bWhite)
				teamBase.sprite_TeamSymbol.color = Color.white;
		}

		public void SetTeamColorFromTeamID(int teamID, float alpha)
		{
			TeamGroupData groupData = GetGroupData(teamID);
			if (groupData == null || teamBase == null) return;
			SetColor(teamBase.widget_TeamColor, groupData.teamMainColorId, alpha);
		}

		public void SetTeamSubColorFromTeamID(int teamID, float alpha)
		{
			TeamGroupData groupData = GetGroupData(teamID);
			if (groupData == null || teamBase == null) return;
			SetColor(teamBase.widget_TeamSubColor, groupData.teamSubColorId, alpha);
		}

		public void SetTeamSubColorFromTeamNO(byte teamNo, float alpha)
		{
			// Takes the group key directly, skipping the list lookup that the ID overloads make.
			TeamGroupData groupData = TeamGroupTBL.GetData(teamNo);
			if (groupData == null || teamBase == null) return;
			SetColor(teamBase.widget_TeamSubColor, groupData.teamSubColorId, alpha);
		}

		public void SetTeamSymbolColorFromTeamID(int teamID, float alpha)
		{
			TeamGroupData groupData = GetGroupData(teamID);
			if (groupData == null || teamBase == null) return;
			SetColor(teamBase.widget_TeamSymbolColor, groupData.teamSymbolColorId, alpha);
		}

		public void SetUserName(string userName)
		{
			UIUtil.SetLabel(label_UserName, userName);
		}

		public void SetUserNameColor(UIColor color)
		{
			// Reapplies the current text with the new colour; with no label the text passed is
			// empty.
			UIUtil.SetLabel(label_UserName, label_UserName != null ? label_UserName.text : string.Empty, color);
		}

		public void SetUserNation(int nation, bool bShow)
		{
			if (sprite_UserNation == null) return;
			// The sprite is shown or hidden first, and the nation icon is set only when it is
			// shown.
			UIUtil.SetActive(sprite_UserNation.gameObject, bShow);
			if (bShow)
				Manage.Utility.SetNationIcon(sprite_UserNation, nation);
		}

		public void SetIsUserTeam(bool bUserTeam)
		{
			UIUtil.SetActive(go_IsUserTeam, bUserTeam);
		}
	}
}
