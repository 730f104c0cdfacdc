/*
 * Stores where a match should resume: the inning, its half and both scores, with Clear restoring
 * the start of a game (first inning, top, 0-0).
 */
using UnityEngine;
using Match;

namespace Season
{
	public class ResumeInfo
	{
		public ResumeInfo()
		{
		}

		public int inning { get; private set; }
		public InningType inningType { get; private set; }
		public int awayScore { get; private set; }
		public int homeScore { get; private set; }

		public void Clear()
		{
			inning = 1;
			inningType = InningType.Top;
			awayScore = 0;
			homeScore = 0;
		}

		public void SetInning(int inning, InningType inningType)
		{
			this.inning = inning;
			this.inningType = inningType;
		}

		public void SetScore(int awayScore, int homeScore)
		{
			this.awayScore = awayScore;
			this.homeScore = homeScore;
		}
	}
}
