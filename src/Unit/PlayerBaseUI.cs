/*
 * Fills a player card's labels and markers from a PlayerBase or from single values. Team name,
 * emblem and colour are looked up by team ID through TeamListTBL and TeamGroupTBL. Every setter
 * checks its own part and returns when that part is unassigned, so one component serves cards that
 * carry only some parts. Apply sets only name, year, position and overall; the team, slot,
 * condition and style setters are called separately.
 */
using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A player's card face: name, year, position, slot, overall and the condition marker, with
	/// the team name and colour when set. Parts not assigned are skipped.
	/// </summary>
	public class PlayerBaseUI : UIBase
	{
		[SerializeField] public UnitSub.PlayerName playerName;
		[SerializeField] public UnitSub.PlayerYear playerYear;
		[SerializeField] public UnitSub.PlayerPosition playerPosition;
		[SerializeField] public UnitSub.PlayerEnchant playerEnchant;
		[SerializeField] public UILabel label_Overall;
		[SerializeField] public UILabel label_TeamName;
		[SerializeField] public UIWidget widget_TeamColor;
		[SerializeField] public GameObject go_Condition;
		[SerializeField] public UITexture texture_TeamEmblem;

		/// <summary>
		/// A null player clears the name, year and overall.
		/// </summary>
		public void Apply(PlayerBase player)
		{
			// With a null player each part gets empty text, but overall goes through
			// SetPlayerOverall as 0, so its label reads "0".
			SetPlayerName(player != null ? player.name : string.Empty);
			if (playerYear != null)
				UIUtil.SetLabel(playerYear.label_Year, player != null ? player.year.ToString() : string.Empty);
			// The position text is the enum name of mainPosition.
			if (player != null)
				SetPlayerPosition(player.mainPosition.ToString());
			else
				SetPlayerPosition(string.Empty);
			SetPlayerOverall(player != null ? player.overall : 0);
		}

		public void SetPlayerName(string name)
		{
			if (playerName != null)
				UIUtil.SetLabel(playerName.label_Name, name);
		}

		/// <summary>
		/// The name label takes the card kind's label option and outline colour.
		/// </summary>
		public void SetNameOption(PlayerDefineKindData.LabelInfo labelInfo)
		{
			if (playerName == null || playerName.label_Name == null || labelInfo == null)
				return;
			UIUtil.SetLabelOption(playerName.label_Name, labelInfo.optionID);
			// An effColorID of 0 or below keeps the label's current outline colour.
			if (0 < labelInfo.effColorID)
				playerName.label_Name.effectColor = ContentsColorTBL.GetColor(labelInfo.effColorID);
		}

		public void SetPlayerYear(PlayerBase player, UnitEnum.Size size, bool bShow)
		{
			if (playerYear == null) return;
			// The size is stored on the year part before the text is set; bShow toggles the label
			// and its background together.
			playerYear.enum_YearSize = size;
			UIUtil.SetLabel(playerYear.label_Year, player != null ? player.year.ToString() : string.Empty);
			if (playerYear.label_Year != null) UIUtil.SetActive(playerYear.label_Year.gameObject, bShow);
			if (playerYear.sprite_YearBG != null) UIUtil.SetActive(playerYear.sprite_YearBG.gameObject, bShow);
		}

		public void SetPlayerEnchant(PlayerBase player, UnitEnum.Size size)
		{
			if (playerEnchant == null) return;
			playerEnchant.enum_EnchantSize = size;
		}

		public void SetPlayerOverall(int overall)
		{
			UIUtil.SetLabel(label_Overall, overall.ToString());
		}

		public void SetPlayerPosition(string position)
		{
			if (playerPosition != null)
				UIUtil.SetLabel(playerPosition.label_Position, position);
		}

		public void SetPlayerPosition(string position, bool bShow)
		{
			SetPlayerPosition(position);
			if (playerPosition != null && playerPosition.label_Position != null)
				UIUtil.SetActive(playerPosition.label_Position.gameObject, bShow);
		}

		public void SetPlayerPosition(global::PlayerPosition position, bool bShow = true)
		{
			SetPlayerPosition(position.ToString(), bShow);
		}

		/// <summary>
		/// The int is cast to PlayerPosition. A value outside the enum prints as its digits, since
		/// Enum.ToString gives the number then.
		/// </summary>
		public void SetPlayerPosition(int position, bool bShow)
		{
			SetPlayerPosition((global::PlayerPosition)position, bShow);
		}

		/// <summary>
		/// The batting order (or the pitcher's slot) shown from 1.
		/// </summary>
		public void SetPlayerSlotIndex(int slotIndex, bool bPitcher = false)
		{
			// The index comes in zero-based, so slot 0 shows "1".
			if (playerPosition != null)
				UIUtil.SetLabel(playerPosition.label_SlotIndex, (slotIndex + 1).ToString());
		}

		public void SetActiveCondition(bool bActive)
		{
			UIUtil.SetActive(go_Condition, bActive);
		}

		public void SetTeamNameFromTeamID(int teamID, UnitEnum.Language language, UnitEnum.Length length)
		{
			// The team ID leads to a list row, whose teamNo leads to a group row; a miss at either
			// step leaves the label as it was. English picks the common name and every other
			// language the team name, each short or full by length.
			TeamListData listData = TeamListTBL.GetData(teamID);
			TeamGroupData groupData = (listData != null) ? TeamGroupTBL.GetData(listData.teamNo) : null;
			if (groupData == null) return;
			int stringID;
			if (language == UnitEnum.Language.English)
				stringID = (length == UnitEnum.Length.Short) ? groupData.commonNameShortNo : groupData.commonNameFullNo;
			else
				stringID = (length == UnitEnum.Length.Short) ? groupData.teamNameShortNo : groupData.teamNameFullNo;
			UIUtil.SetLabel(label_TeamName, Manage.Utility.GetString(stringID));
		}

		/// <summary>
		/// 팀 엠블럼 텍스처 (Texture/TeamEmblem/Team_번호_종류)
		/// </summary>
		public void SetTeamEmblemFromTeamID(int teamID, UnitEnum.TeamEmblem emblem)
		{
			if (texture_TeamEmblem == null) return;
			TeamListData listData = TeamListTBL.GetData(teamID);
			if (listData == null) return;
			// The path takes the enum's name, not its number, after the team number from the list
			// row.
			Texture2D tex = Resources.Load<Texture2D>(string.Format("Texture/TeamEmblem/Team_{0}_{1}", listData.teamNo, emblem));
			UIUtil.SetTexture(texture_TeamEmblem, tex, false);
		}

		public void SetTeamColorFromTeamID(int teamID, float alpha)
		{
			if (widget_TeamColor == null) return;
			TeamListData listData = TeamListTBL.GetData(teamID);
			TeamGroupData groupData = (listData != null) ? TeamGroupTBL.GetData(listData.teamNo) : null;
			TeamColorData colorData = (groupData != null) ? TeamColorTBL.GetData(groupData.teamMainColorId) : null;
			if (colorData == null) return;
			Color color = colorData.color;
			// The given alpha replaces the table colour's alpha.
			color.a = alpha;
			widget_TeamColor.color = color;
		}
	}
}
