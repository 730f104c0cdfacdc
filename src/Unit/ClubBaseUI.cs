using UnityEngine;

namespace Unit
{
	/// <summary>
	/// A club's card: name, level, experience, overall, member count and ranking, with its emblem
	/// (colour, skin, icon, wins and the stadium crown). Parts not assigned are skipped.
	/// </summary>
	public class ClubBaseUI : UIBase
	{
		[SerializeField] public UnitSub.ClubBase clubBase;
		[SerializeField] public UnitSub.ClubEmblem clubEmblem;

		/// <summary>
		/// A null club clears the labels and the emblem.
		/// </summary>
		public void Apply(Club.ClubBase club)
		{
			if (clubBase != null)
			{
				UIUtil.SetLabel(clubBase.label_ClubName, club != null ? club.clubName : string.Empty);
				UIUtil.SetLabel(clubBase.label_ClubLevel, club != null ? club.level.ToString() : string.Empty);
				UIUtil.SetLabel(clubBase.label_Exp, club != null ? club.clubExp.ToString() : string.Empty);
				UIUtil.SetLabel(clubBase.label_ClubOverall, club != null ? club.overall.ToString() : string.Empty);
				UIUtil.SetLabel(clubBase.label_ClubMemCount, club != null ? club.curMemberCnt.ToString() : string.Empty);
				UIUtil.SetLabel(clubBase.label_ClubMaxMemCount, club != null ? club.maxMemberCnt.ToString() : string.Empty);
				UIUtil.SetLabel(clubBase.label_Ranking, club != null ? club.ranking.ToString() : string.Empty);
			}
			SetClubEmblem(club != null ? club.emblem : null);
		}

		public void SetClubEmblem(Club.Emblem emblem)
		{
			if (clubEmblem == null) return;

			if (clubEmblem.sprite_Color != null)
				UIUtil.SetColor(clubEmblem.sprite_Color, emblem != null ? Club.Utility.GetEmblemBGColor(emblem.designColorID) : Color.white);

			if (clubEmblem.texture_BG != null)
			{
				EmblemBackSkinData skin = emblem != null ? ClubEmblemBackSkinTBL.GetData(emblem.skinID) : null;
				UIUtil.SetTexture(clubEmblem.texture_BG, skin != null ? Club.Utility.GetEmblemBGSKin(skin.rescName) : null);
			}

			if (clubEmblem.texture_Icon != null)
				UIUtil.SetTexture(clubEmblem.texture_Icon, emblem != null ? Club.Utility.GetEmblemIcon(emblem.iconID) : null);

			// One mark in the grid per win, up to the marks the grid holds.
			if (clubEmblem.grid_Wins != null)
			{
				Transform t = clubEmblem.grid_Wins.transform;
				int wins = emblem != null ? emblem.winCount : 0;
				for (int i = 0; i < t.childCount; ++i)
					t.GetChild(i).gameObject.SetActive(i < wins);
				clubEmblem.grid_Wins.Reposition();
			}

			if (clubEmblem.sprite_Crown != null)
				UIUtil.SetActive(clubEmblem.sprite_Crown.gameObject, emblem != null && emblem.isStadium);
		}
	}
}
