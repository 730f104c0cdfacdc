/*
 * Holds the rewards already granted for a season round: six integer award fields plus a list of
 * reward items, all reset together by Clear.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Season
{
	public class ProvidedRewardInfo
	{
		public enum Count : int
		{
			MaxItem = 3
		}

		/// <summary>
		/// 최대 3개까지 all key-value
		/// </summary>
		public List<ItemUnit> rewardItems = new List<ItemUnit>((int)Count.MaxItem);

		public int seasonMVP;
		public int seasonRank;
		public int goldenGlove;
		public int playerRecord;
		public int seriesMVP;		
		public int seriesRank;		


		public void Clear()
		{
			seasonMVP = 0;
			seasonRank = 0;
			goldenGlove = 0;
			playerRecord = 0;
			seriesMVP = 0;
			seriesRank = 0;
			rewardItems.Clear();
		}

		/// <summary>
		/// Builds a one-line summary in which the reward items appear only as a count, not by their
		/// contents.
		/// </summary>
		public string ToString()
		{
			return string.Format("PR(MVP.{0},R.{1},GG.{2},PR.{3}), PS(MVP.{4},R.{5}), (I.{6})",
				seasonMVP, seasonRank, goldenGlove, playerRecord, seriesMVP, seriesRank, rewardItems.Count);
		}
	}
}
