/*
 * Fills one row per pitch type with a pitch name label, a grade label and a tinted decoration
 * sprite, for either a roster player (PlayerBase) or an in-match player (Match.Player).
 * PlayerPitchRankUI holds the language, the stat option and the rows, and its Apply hands every
 * row the flag from statOption.Get() and the language. Each row then sets name, grade and color in
 * that order. For a roster player the grade and color both come from GetPitchAverage with that
 * flag. For a match player they come from the average stored in playerStatus, and the flag is not
 * read.
 */
using UnityEngine;
using System;

using UnitEnum;

namespace Unit
{
	[Serializable]
	public class PlayerPitchRank
	{
		/// <summary>
		/// Pitch type shown by this row; it selects the pitch ID for the name and the stat for the
		/// grade and color.
		/// </summary>
		public PitchType enum_Pitch;
		
		[SerializeField] private UILabel label_Name;
		[SerializeField] private UILabel label_Rank;
		
		[SerializeField] private UISprite sprite_RankBG;
		[SerializeField] private UISprite sprite_RankDeco;
		
		public void Apply(PlayerBase player, Bit32Flag bit32, Language language)
		{
			SetPitchName(player, language, enum_Pitch);
			SetPitchRank(player, enum_Pitch, bit32);
			
			SetPitch(player, enum_Pitch, bit32);
		}
		
		public void Apply(Match.Player player, Bit32Flag bit32, Language language)
		{
			SetPitchName(player, language, enum_Pitch);
			SetPitchRank(player, enum_Pitch, bit32);
			
			SetPitch(player, enum_Pitch, bit32);
		}
		
		/// <summary>
		/// Every branch sets the same text: the string for the pitch ID that the player holds for
		/// pitchType.
		/// </summary>
		public void SetPitchName(PlayerBase player, Language language, PitchType pitchType)
		{	
			switch (language)
			{
				case Language.Korean:
					UIUtil.SetLabel(label_Name, Manage.Utility.GetPitchTypeEngString(player.GetPitchID(pitchType)));
					break;
				
				case Language.English:
					UIUtil.SetLabel(label_Name, Manage.Utility.GetPitchTypeEngString(player.GetPitchID(pitchType)));
					break;
			
				default:
					UIUtil.SetLabel(label_Name, Manage.Utility.GetPitchTypeEngString(player.GetPitchID(pitchType)));
					break;
			}
		}
		
		public void SetPitchName(Match.Player player, Language language, PitchType pitchType)
		{	
			switch (language)
			{
				case Language.Korean:
					UIUtil.SetLabel(label_Name, Manage.Utility.GetPitchTypeEngString(player.playerBase.GetPitchID(pitchType)));
					break;
				
				case Language.English:
					UIUtil.SetLabel(label_Name, Manage.Utility.GetPitchTypeEngString(player.playerBase.GetPitchID(pitchType)));
					break;
			
				default:
					UIUtil.SetLabel(label_Name, Manage.Utility.GetPitchTypeEngString(player.playerBase.GetPitchID(pitchType)));
					break;
			}
		}
		
		/// <summary>
		/// The grade text is computed from GetPitchAverage with the caller's flag, so the same
		/// player can show different grades under different stat options.
		/// </summary>
		public void SetPitchRank(PlayerBase player, PitchType pitchType, Bit32Flag flag)
		{
			UIUtil.SetLabel(label_Rank, Manage.Utility.GetGradeRating(player.GetPitchAverage(pitchType, flag)));
		}
		
		/// <summary>
		/// The flag is not used here. If playerStatus has no stat for this pitch type, the rank
		/// label is not touched and keeps its previous text.
		/// </summary>
		public void SetPitchRank(Match.Player player, PitchType pitchType, Bit32Flag flag)
		{
			PlayerPitchStat playerPitchStat = player.playerStatus.GetPitch(pitchType);
			if (playerPitchStat != null)
			{
				int average = playerPitchStat.average;
				UIUtil.SetLabel(label_Rank, Manage.Utility.GetGradeRating(average));
			}
		}
		
		/// <summary>
		/// The color comes from PlayerDefinePitchColorTBL keyed by the average, then
		/// ContentsColorTBL by colorNo, and alpha is applied in a second call. When there is no
		/// table entry, the sprite keeps its previous tint.
		/// </summary>
		public void SetPitch(PlayerBase player, PitchType pitchType, Bit32Flag flag)
		{
			PlayerDefinePitchGradeData _pitchColorData = PlayerDefinePitchColorTBL.GetData(player.GetPitchAverage(pitchType, flag));
			if (_pitchColorData != null)
			{
				UIUtil.SetColor(sprite_RankDeco, ContentsColorTBL.GetColor(_pitchColorData.colorNo));
				UIUtil.SetColor(sprite_RankDeco, _pitchColorData.alpha);
			}
		}
		
		/// <summary>
		/// Both lookups must succeed, the match stat first and then the color entry; otherwise the
		/// decoration sprite is left as it was.
		/// </summary>
		public void SetPitch(Match.Player player, PitchType pitchType, Bit32Flag flag)
		{
			PlayerPitchStat playerPitchStat = player.playerStatus.GetPitch(pitchType);
			if (playerPitchStat != null)
			{
				int pitchStat = playerPitchStat.average;
				PlayerDefinePitchGradeData _pitchColorData = PlayerDefinePitchColorTBL.GetData(pitchStat);
				if (_pitchColorData != null)
				{
					UIUtil.SetColor(sprite_RankDeco, ContentsColorTBL.GetColor(_pitchColorData.colorNo));
					UIUtil.SetColor(sprite_RankDeco, _pitchColorData.alpha);
				}				
			}
		}
		
		/// <summary>
		/// Same table path as SetPitch, but it returns the color instead of applying it, and falls
		/// back to white when there is no entry.
		/// </summary>
		Color GetRankColor(int pitchStat)
		{
			PlayerDefinePitchGradeData _pitchColorData = PlayerDefinePitchColorTBL.GetData(pitchStat);
			if (_pitchColorData != null)
			{
				return ContentsColorTBL.GetColor(_pitchColorData.colorNo);
			}
			
			return Color.white;
		}
		
		public void SetType(PitchType pitchType)
		{
			this.enum_Pitch = pitchType;
		}
	}
	
	public class PlayerPitchRankUI : UIBase
	{
		public Language enum_Language;
		public PlayerPitchRank[] pitchRanks;
		
		public UnitSub.StatOptions statOption;
		
		/// <summary>
		/// Does nothing for a null player. With statOption null the loop runs but updates no row.
		/// Otherwise statOption.Get() is called once per row.
		/// </summary>
		public void Apply(Match.Player matchPlayer)
		{
			if (matchPlayer == null)
				return;
			
			foreach (PlayerPitchRank pitchRank in pitchRanks)
			{
				if(statOption != null)
					pitchRank.Apply(matchPlayer, statOption.Get(), enum_Language);
			}
		}
		
		public void Apply(PlayerBase player)
		{
			if (player == null)
				return;
			
			foreach (PlayerPitchRank pitchRank in pitchRanks)
			{
				if(statOption != null)
					pitchRank.Apply(player, statOption.Get(), enum_Language);
			}
		}
		
		public void SetType(Language language)
		{
			this.enum_Language = language;
		}
		
		/// <summary>
		/// Null or empty arrays and indexes at or past Length are ignored; the new type shows on
		/// the next Apply.
		/// </summary>
		public void SetType(int index, PitchType pitchType)
		{
			if (pitchRanks == null || pitchRanks.Length <= 0)
				return;

			if (index < pitchRanks.Length)
			{
				this.pitchRanks[index].SetType(pitchType);
			}
		}
	}
}
