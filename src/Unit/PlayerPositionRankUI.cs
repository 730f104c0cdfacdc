/*
 * Shows, for each position row, the position name, a grade label and a background tinted by grade
 * for a roster player. PlayerPositionRankUI passes its language to every row. Each row reads the
 * player's stat for its own position, formats it with GetPositionGrade and looks up its color in
 * PlayerDefinePositionColorTBL. Korean uses GetPositionName, while English and any other language
 * use GetPositionNameENG.
 */
using UnityEngine;
using System;

using UnitEnum;

namespace Unit
{
	[Serializable]
	public class PlayerPositionRank
	{
		public PlayerPosition enum_PlayerPosition;
		[SerializeField] private UILabel label_Position;
		[SerializeField] private UILabel label_Rank;
		[SerializeField] private UISprite sprite_RankBG;
		
		/// <summary>
		/// GetPositionStat is called twice, once for the grade text and once for the background
		/// color, both with this row's position.
		/// </summary>
		public void Apply(PlayerBase player, Language language)
		{
			SetPosition(language, enum_PlayerPosition);
			SetRank(player.GetPositionStat(enum_PlayerPosition));
			SetRankBG(player.GetPositionStat(enum_PlayerPosition));
		}
		
		public void SetPosition(Language language, PlayerPosition pos)
		{
			switch (language)
			{
				case Language.Korean:
					UIUtil.SetLabel(label_Position, Manage.Utility.GetPositionName(pos));
					break;
				
				case Language.English:
					UIUtil.SetLabel(label_Position, Manage.Utility.GetPositionNameENG(pos));
					break;
			
				default:
					UIUtil.SetLabel(label_Position, Manage.Utility.GetPositionNameENG(pos));
					break;
			}
		}
		
		/// <summary>
		/// Convenience overload that reads the stat for an arbitrary position, not necessarily
		/// enum_PlayerPosition.
		/// </summary>
		public void SetRank(PlayerBase player, PlayerPosition pos)
		{
			SetRank(player.GetPositionStat(pos));
		}
		
		public void SetRank(int posStat )
		{
			UIUtil.SetLabel(label_Rank, Manage.Utility.GetPositionGrade(posStat));
		}
		
		/// <summary>
		/// The background is recolored only when the table has an entry for posStat and the sprite
		/// is assigned; otherwise it keeps its current color and alpha.
		/// </summary>
		public void SetRankBG(int posStat)
		{
			PlayerDefinePositionGradeData colorData =  PlayerDefinePositionColorTBL.GetData(posStat);
			if (colorData != null)
			{
				if(null != sprite_RankBG)
				{
					UIUtil.SetColor(sprite_RankBG, ContentsColorTBL.GetColor(colorData.colorNo));
					UIUtil.SetColor(sprite_RankBG, colorData.alpha);
				}				
			}
		}
		
		/// <summary>
		/// Returns white when posStat has no table entry.
		/// </summary>
		Color GetRankColor(int value)
		{
			PlayerDefinePositionGradeData colorPositionData =  PlayerDefinePositionColorTBL.GetData(value);
			if (colorPositionData != null)
			{
				return ContentsColorTBL.GetColor(colorPositionData.colorNo);
			}
			
			return Color.white;
		}
		
		public void SetType(PlayerPosition position)
		{
			this.enum_PlayerPosition = position;
		}
	}
	
	public class PlayerPositionRankUI : UIBase
	{
		public Language enum_Language;
		public PlayerPositionRank[] positionRanks;
		
		/// <summary>
		/// A null player leaves every row unchanged; each row is otherwise refreshed with the same
		/// language.
		/// </summary>
		public void Apply(PlayerBase player)
		{
			if (player == null)
				return;
			
			foreach (PlayerPositionRank positionRank in positionRanks)
			{
				positionRank.Apply(player, enum_Language);
			}
		}
		
		public void SetType(Language language)
		{
			this.enum_Language = language;
		}
		
		/// <summary>
		/// Null or empty arrays and indexes at or past Length are ignored; the change shows on the
		/// next Apply.
		/// </summary>
		public void SetType(int index, PlayerPosition pos)
		{
			if (positionRanks == null || positionRanks.Length <= 0)
				return;

			if (index < positionRanks.Length)
			{
				this.positionRanks[index].SetType(pos);
			}
		}
	}
}
