/*
 * Holds versus ranking data: per-user rank rows, a paged user rank list, a ranker list that keeps
 * one row per user, team rank rows with a ranking pass, and a season result record. User rows sort
 * ascending by ranking. Team rows sort by win rate and then by win count, both descending.
 * ApplyTeamRanking then gives equal win rates a shared rank.
 */
namespace Versus
{
	public class UserRankInfo
	{
		public int ranking;
		public int rankPoint;
		public int prevRanking;
		public int userIndex;
		public int userDevision;
		public int userTeamNo;
		public int userNational;
		public string userTeamName;

		//! [static] func
		public static int CompareByRanking(UserRankInfo left, UserRankInfo right) 
		{ 
			// Ascending order, so rank 1 sorts before rank 2.
			if (left.ranking < right.ranking) return (-1);
			if (left.ranking == right.ranking) return (0);
			return (1);
		}
	}


	public class UserRankList
	{
		/// <summary>
		/// Defaults to Action mode, rank point ranking and page 0.
		/// </summary>
		public UserRankList()
		{
			modeType = eModeType.Action;
			rankType = eRankType.RankPoint;
			pageNumber = 0;
			userRankList = new System.Collections.Generic.List<UserRankInfo>();
		}

		public UserRankList(eModeType mType, eRankType rType, int pageNo, int capacity = 20)
		{
			modeType = mType;
			rankType = rType;
			pageNumber = pageNo;
			userRankList = new System.Collections.Generic.List<UserRankInfo>(capacity);
		}

		//! [property]
		public eModeType modeType { get; private set; }
		public eRankType rankType { get; private set; }
		public int pageNumber { get; private set; }
		public System.Collections.Generic.List<UserRankInfo> userRankList {get; private set;}

		//! [public] func
		public void AddUserRankInfo(UserRankInfo rankInfo)
		{
			userRankList.Add(rankInfo);
		}
	}

	public class RankerListInfo
	{
		public RankerListInfo() {
			userRankList = new System.Collections.Generic.List<UserRankInfo>();
		}

		//! [property]
		public System.Collections.Generic.List<UserRankInfo> userRankList {get; private set;}


		//! [public] func
		public void Add(UserRankInfo rankerInfo) {
			if (userRankList == null) {
				userRankList = new System.Collections.Generic.List<UserRankInfo>();
			}

			// A user already present by userIndex is ignored, so the first row added for a user is
			// the one kept.
			if (!IsEquals(rankerInfo)) {
				userRankList.Add(rankerInfo);
			}
		}

		public bool IsEquals(UserRankInfo rankerInfo) 
		{
			return IsEquals(rankerInfo.userIndex);
		}

		public bool IsEquals(int userKey) {
			// A linear scan over userIndex; a null or empty list gives false.
			if (userRankList != null && 0 < userRankList.Count) {
				foreach(var userRank in userRankList) {
					if (userRank.userIndex == userKey) {
						return true;
					}
				}
			}

			return false;
		}

		public void Clear() {
			if (userRankList == null) {
				userRankList = new System.Collections.Generic.List<UserRankInfo>();
			}

			userRankList.Clear();
		}

		public void Sort() 
		{
			if( userRankList != null && 0 < userRankList.Count) {
				// List.Sort is not stable, so rows with equal ranking may change order.
				userRankList.Sort( UserRankInfo.CompareByRanking );
			}
		}
	}

	public class TeamRankInfo
	{
		public int teamNo;
		public int winCount;
		public float winRate;
		public int ranking;

		//! [static] func
		public static int Compare(TeamRankInfo left, TeamRankInfo right) 
		{
			// A negative result puts left first, so the higher win rate leads. Equal rates fall
			// back to the higher win count.
			if (left.winRate > right.winRate) return (-1);
			if (left.winRate < right.winRate) return (+1);

			if (left.winCount > right.winCount) return (-1);
			if (left.winCount < right.winCount) return (+1);

			return (0);
		}
	}

	public class TeamRankList
	{
		public TeamRankList(eModeType mType, int capacity = 10) {
			modeType = mType;
			teamRankList = new System.Collections.Generic.List<TeamRankInfo>(capacity);
		}


		//! [property]
		public eModeType modeType { get; private set; }
		public System.Collections.Generic.List<TeamRankInfo> teamRankList {get; private set;}

		//! [public] func
		public void AddTeamRankInfo(TeamRankInfo rankInfo)
		{
			teamRankList.Add(rankInfo);
		}

		public bool ApplyTeamRanking()
		{
			//! Empty!
			if (teamRankList.Count <= 0) {
				return false;
			}

			//! Reset Rank
			//INT, [var] { totalCount, rank }
			//FLOAT, [var] { winRate }
			teamRankList.Sort(TeamRankInfo.Compare);
			int totalCount = 0;
			int rank = 0;
			// The -1 start differs from any nonnegative rate, so the first team gets rank 1.
			float winRate = -1f;
			foreach(TeamRankInfo rankInfo in teamRankList) {
				totalCount ++;
				// Ties share a rank, and the next rate skips ahead by position: rates 0.8, 0.6,
				// 0.6 and 0.5 get ranks 1, 2, 2 and 4. Teams with equal rates but different win
				// counts still share a rank, although the sort puts the one with more wins first.
				// Float rates are compared exactly.
				if (winRate != rankInfo.winRate) {
					rank = totalCount;
					winRate = rankInfo.winRate;
				}
				rankInfo.ranking = rank;
			}

			return true;
		}
	}

	public class ResultInfo
	{
		public int	seasonNo;
		public int	playCount;

		public int	rankPoint;
		public int	rank_Point;
		public int	rank_Successive;
		public int	rank_AVG;
		public int	rank_HomeRun;
		public int	rank_ERA;
		public int	rank_StrikeOut;
		public int	rank_Team;
	}
}
