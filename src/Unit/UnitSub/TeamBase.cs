/*
 * Serializable inspector references and settings for showing a team's name, symbol, emblem and
 * colors. The language setting defaults to Korean unless changed in the inspector.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class TeamBase
	{
		public UnitEnum.Length enum_TeamName;

		public UILabel label_TeamName;

		public UnitEnum.TeamSymbol enum_Symbol;

		public UISprite sprite_TeamSymbol;

		public UnitEnum.TeamEmblem enum_Emblem;

		public UITexture texture_TeamEmblem;

		public UIWidget widget_TeamColor;

		public UIWidget widget_TeamSubColor;

		public UIWidget widget_TeamSymbolColor;

		public UnitEnum.Language enum_Language = UnitEnum.Language.Korean;
	}
}
