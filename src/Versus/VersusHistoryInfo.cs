/*
 * Collects a user's versus history as daily point totals and per-match results. A validity flag
 * and a start and current date are set once loading finishes.
 */
namespace Versus
{
	public class DayPoint
	{
		public int matchDay;	//^ 전투진행한날
		public int rankPoint;	//^ 획득점수
	}

	public class MatchPoint
	{
		public int vsTeamID;		//^ 상대방 ID
		public string vsTeamName;		//^ 상대방팀명
		public int vsTeamNational;		//^ 상대방 국가
		public int homeScore;		//^ 우리점수
		public int awayScore;		//^ 저팀점수
		public int result;		//^ 승패
		public int rankPoint;		//^ 획득점수
		public int matchType;		//^ TyMatchType

	}

	public class History
	{
		public History()
		{
			// History reads as invalid until OnLoadEnding runs; adding points does not change the
			// flag.
			isVaildHistory = false;
			matchDayPoints = new System.Collections.Generic.List<DayPoint>();
			matchResultPoints = new System.Collections.Generic.List<MatchPoint>();
		}


		//! [property]
		public bool		isVaildHistory { get; private set; }
		public int		startDate	   { get; private set; }
		public int		nowDate        { get; private set; }
		public System.Collections.Generic.List<DayPoint>	matchDayPoints {get; private set;}
		public System.Collections.Generic.List<MatchPoint>	matchResultPoints {get; private set;}

		/// <summary>
		/// Returns to the empty, invalid state and keeps the same list objects.
		/// </summary>
		public void Cleanup()
		{
			isVaildHistory = false;
			startDate = 0;
			nowDate = 0;
			matchDayPoints.Clear();
			matchResultPoints.Clear();
		}

		/// <summary>
		/// Call this after the points are added, to mark the loaded set valid and record its dates.
		/// </summary>
		public void OnLoadEnding(int nStartDate, int nNowDate)
		{
			startDate = nStartDate;
			nowDate = nNowDate;
			isVaildHistory = true;
		}

		public void AddDayPoint(DayPoint dPoint)
		{
			matchDayPoints.Add(dPoint);
		}

		public void AddMatchPoint(MatchPoint mPoint)
		{
			matchResultPoints.Add(mPoint);
		}
	}
}
