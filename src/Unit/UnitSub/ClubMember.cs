/*
 * Serializable inspector references for one club member's labels and sprites, from name and nation
 * to weekly experience.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class ClubMember
	{
		public UILabel label_UserName;

		public UISprite sprite_TeamSymbol;

		public UISprite sprite_Nation;

		public UILabel label_AuthName;

		public UISprite sprite_AuthIcon;

		public UILabel label_WeekExp;

		public UILabel label_ClubGold;

		public UILabel label_Overall;
	}
}
