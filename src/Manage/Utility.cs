using System;
using System.Collections.Generic;
using UnityEngine;

namespace Manage
{
	/// <summary>
	/// Shared helpers of the menus. The strings come from the string tables (StringTBL, then the
	/// app's own AppStringTBL list) in the user's language.
	/// </summary>
	public static partial class Utility
	{
		/// <summary>
		/// The text of stringID in the user's language; a missing text shows the ID itself.
		/// </summary>
		public static string GetString(int stringID)
		{
			return GetString(stringID, (int)GameSetting.Language);
		}

		public static string GetString(int stringID, int contryType)
		{
			string text = AppString.GetString(stringID, contryType);
			if (string.IsNullOrEmpty(text))
				return stringID.ToString();
			return text;
		}

		public static string GetStringFormat(int stringID, params object[] args)
		{
			return string.Format(GetString(stringID), args);
		}

		/// <summary>
		/// The item's table row (ItemTBL); null for an unknown item.
		/// </summary>
		public static ItemTBLData GetItemData(int itemID)
		{
			return ItemTBL.GetData(itemID);
		}

		/// <summary>
		/// How many of the items of that kind (effect category) the user holds, all stacks together.
		/// </summary>
		public static int GetMyItemCount(ITEM_EFFECT_CATEGORY category)
		{
			List<ItemData> list;
			if (!Singleton<ItemManager>.Inst.GatherItemByEffCategory((int)category, out list) || list == null)
				return 0;
			int count = 0;
			foreach (ItemData item in list)
				count += item.nStackCount;
			return count;
		}

		/// <summary>
		/// A player's season year as shown before the name: 2015 gives '15.
		/// </summary>
		public static string GetPlayerSubYear(int year)
		{
			return string.Format("'{0:D2}", Math.Abs(year) % 100);
		}

		/// <summary>
		/// The name of a rating (StringTBL 940101 + the rating's number).
		/// </summary>
		public static string GetStatName(UnitEnum.PlayerStat stat)
		{
			return GetString(940101 + (int)stat);
		}

		/// <summary>
		/// A team or league emblem image by its name (Texture/Emblem/NAME).
		/// </summary>
		public static Texture2D GetTeamEmblemTexture(string emblemName)
		{
			if (string.IsNullOrEmpty(emblemName)) return null;
			return Resources.Load<Texture2D>("Texture/Emblem/" + emblemName);
		}

		/// <summary>
		/// The team's symbol sprite (TeamListTBL); an unknown team shows "-".
		/// </summary>
		public static void SetTeamSymbol(UISprite sprite, int teamID)
		{
			TeamListData data = TeamListTBL.GetData(teamID);
			UIUtil.SetSprite(sprite, data != null ? data.teamSymbol : "-", false);
		}

		/// <summary>
		/// The colour of a team's symbol (TeamGroupTBL's symbol colour in TeamColorTBL); white for an
		/// unknown team.
		/// </summary>
		public static Color GetTeamSymbolColor(int teamNo)
		{
			TeamGroupData groupData = TeamGroupTBL.GetData(teamNo);
			TeamColorData colorData = (groupData != null) ? TeamColorTBL.GetData(groupData.teamSymbolColorId) : null;
			return (colorData != null) ? colorData.color : Color.white;
		}

		/// <summary>
		/// An amount with thousands separators: 1234567 gives "1,234,567".
		/// </summary>
		public static string GetMoneyText(long money)
		{
			return money.ToString("#,##0", System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
