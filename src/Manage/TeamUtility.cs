using System;
using System.Collections.Generic;
using UnityEngine;

namespace Manage
{
	/// <summary>
	/// Helpers of the team manage screens: item names and icons, stat and grade names, the
	/// comparers the player lists and the lineup optimizer sort with, player level by
	/// experience, and the team deck of a roster.
	/// </summary>
	public static partial class Utility
	{
		#region Item

		/// <summary>
		/// The item's name, with " x count" when withCount and the count is above 1.
		/// </summary>
		public static string GetItemName(ItemUnit item, bool withCount = false)
		{
			return GetItemName(item.itemID, item.itemCount, withCount);
		}

		public static string GetItemName(int itemID, int count, bool withCount = false)
		{
			ItemTBLData data = (0 < itemID) ? ItemTBL.GetData(itemID) : null;
			string name = (null != data) ? data.GetItemName() : itemID.ToString();
			return (withCount && 1 < count) ? string.Format("{0} x{1}", name, GetMoneyText(count)) : name;
		}

		/// <summary>
		/// An item icon by its number (ItemIcon/NUMBER) or by its file name.
		/// </summary>
		public static Texture2D GetItemIcon(int iconID)
		{
			return GetItemIcon(iconID.ToString());
		}

		public static Texture2D GetItemIcon(string iconName)
		{
			if (string.IsNullOrEmpty(iconName))
				return null;
			return Resources.Load<Texture2D>("ItemIcon/" + iconName);
		}

		/// <summary>
		/// The grade sprite of an equipment item (its EquipListTBL row); "-" for another item.
		/// </summary>
		public static string GetEquipGradeIconName(ItemTBLData itemData)
		{
			PlayerEquipData equipData = (null != itemData) ? EquipListTBL.GetData(itemData.itemEffectValue) : null;
			return (null != equipData) ? equipData.gradeIcon : "-";
		}

		#endregion Item

		#region Stat

		/// <summary>
		/// The name of an equipment's added stat (string 929300 + type), else the type's own name.
		/// </summary>
		public static string GetAddStatName(AddStatType type)
		{
			string text = AppString.GetString(929300 + (int)type, (int)GameSetting.Language);
			return string.IsNullOrEmpty(text) ? type.ToString() : text;
		}

		/// <summary>
		/// The English short name of a pitch (string 929500 + pitch ID), else "P" and the ID.
		/// </summary>
		public static string GetPitchTypeEngString(int pitchID)
		{
			string text = AppString.GetString(929500 + pitchID, (int)GameSetting.Language);
			return string.IsNullOrEmpty(text) ? "P" + pitchID : text;
		}

		/// <summary>
		/// The grade letter of a pitch rating (PlayerDefinePitchColorTBL).
		/// </summary>
		public static string GetGradeRating(int value)
		{
			PlayerDefinePitchGradeData data = PlayerDefinePitchColorTBL.GetData(value);
			return (null != data) ? data.grade : "-";
		}

		/// <summary>
		/// The grade letter of a position rating (PlayerDefinePositionColorTBL).
		/// </summary>
		public static string GetPositionGrade(int value)
		{
			PlayerDefinePositionGradeData data = PlayerDefinePositionColorTBL.GetData(value);
			return (null != data) ? data.grade : "-";
		}

		#endregion Stat

		#region Compare

		/// <summary>
		/// Older cards first (lower unique ID).
		/// </summary>
		public static int CompareByUniqueID(PlayerBase left, PlayerBase right)
		{
			return left.uniqueID.CompareTo(right.uniqueID);
		}

		// The stat comparers put the higher value first.
		public static int CompareBatterContact(PlayerBase left, PlayerBase right)
		{
			return right.GetContactStat().CompareTo(left.GetContactStat());
		}

		public static int CompareBatterPower(PlayerBase left, PlayerBase right)
		{
			return right.GetStat(PlayerAddStat.B_Power).CompareTo(left.GetStat(PlayerAddStat.B_Power));
		}

		public static int CompareBatterSpeed(PlayerBase left, PlayerBase right)
		{
			return right.GetStat(PlayerAddStat.B_Speed).CompareTo(left.GetStat(PlayerAddStat.B_Speed));
		}

		public static int ComparePitcherControl(PlayerBase left, PlayerBase right)
		{
			return right.GetStat(PlayerAddStat.P_Control).CompareTo(left.GetStat(PlayerAddStat.P_Control));
		}

		#endregion Compare

		#region Enchant

		/// <summary>
		/// A card can be the target of an enchant while it is not in training and the table has a
		/// row for its next step.
		/// </summary>
		public static bool CheckEnchantableCard(PlayerBase player)
		{
			if (null == player || player.isTraining)
				return false;
			return null != ManageEnchantPerTBL.GetData(player.cardKind, player.playerEnchant);
		}

		#endregion Enchant

		#region Level

		/// <summary>
		/// The highest level of a card kind: the last level its experience table has (1 with none).
		/// </summary>
		public static int GetMaxPlayerLevel(int cardKind)
		{
			int level = 1;
			while (0 < ManageLevelupExpTBL.GetTotalExpByLevel(cardKind, level + 1))
				++level;
			return level;
		}

		/// <summary>
		/// The level reached with this much experience.
		/// </summary>
		public static int GetPlayerLevelByExp(int cardKind, int totalExp)
		{
			int maxLevel = GetMaxPlayerLevel(cardKind);
			int level = 1;
			while (level < maxLevel && ManageLevelupExpTBL.GetTotalExpByLevel(cardKind, level + 1) <= totalExp)
				++level;
			return level;
		}

		/// <summary>
		/// How far the experience is into the current level (0 to 1; 1 at the highest level).
		/// </summary>
		public static float GetExpRateAtPlayerLevel(int cardKind, int totalExp, int level)
		{
			if (GetMaxPlayerLevel(cardKind) <= level)
				return 1f;

			int from = (1 < level) ? ManageLevelupExpTBL.GetTotalExpByLevel(cardKind, level) : 0;
			int to = ManageLevelupExpTBL.GetTotalExpByLevel(cardKind, level + 1);
			if (to <= from)
				return 0f;
			return Mathf.Clamp01((float)(totalExp - from) / (to - from));
		}

		/// <summary>
		/// The training points given for reaching each level from fromLevel to toLevel.
		/// </summary>
		public static int GetTotalLevelupGivePoint(int cardKind, int fromLevel, int toLevel)
		{
			int total = 0;
			for (int level = fromLevel; level <= toLevel; ++level)
				total += ManageLevelupGivePointTBL.GetGivePoint(cardKind, level);
			return total;
		}

		#endregion Level

		#region TeamDeck

		/// <summary>
		/// The team deck registered on a roster (none when the roster is not held).
		/// </summary>
		public static TeamDeck.IDs GetRosterTeamDeckID(int rosterNo)
		{
			Roster roster = Singleton<RosterManager>.Inst.FindRoster(rosterNo);
			return (null != roster) ? roster.teamDeckIDs : new TeamDeck.IDs();
		}

		/// <summary>
		/// The names of the registered decks, joined by " / " ("-" for none).
		/// </summary>
		public static string GetTeamDeckName(TeamDeck.IDs ids)
		{
			List<string> names = new List<string>();
			foreach (TeamDeck.GroupType type in new TeamDeck.GroupType[] { TeamDeck.GroupType.Year, TeamDeck.GroupType.Team, TeamDeck.GroupType.PlayerKind, TeamDeck.GroupType.Enchant })
			{
				TeamDeckData data = ids.IsValid(type) ? TeamDeckTBL.GetData(ids[type]) : null;
				if (null != data)
					names.Add(GetString(data.stringNo));
			}
			return (0 < names.Count) ? string.Join(" / ", names.ToArray()) : "-";
		}

		#endregion TeamDeck
	}
}
