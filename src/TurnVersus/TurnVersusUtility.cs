/*
 * Support types for turn-based versus matches. MatchInfo holds one running match's scores, inning
 * and turn state, while MatchInfoEx and MatchReward hold a finished match and its reward. Utility
 * wraps the singletons and user data the mode needs. MatchInfo.Adjust asks Utility which side is
 * the user's and whose turn it is. GetStringByMatchState reads the scores to pick one of nine
 * inning situations, stores it in MatchInfo.inningState and returns its title and description
 * strings.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Match;

namespace TurnVersus
{
	public class MatchInfo
	{
		public UInt32			matchIDx;				// 매치IDx
		public string			otherTeamName;			// 상대팀명
		public int				otherTeamID;			// 상대팀 ID
		public int				countryCode;			// 국가코드

		public int				inning;					// 이닝
		public InningType		inningType;				// 점수체크처리
		public int				awayUserIDx;			// 어웨이 유저키
		public int				homeUserIDx;			// 홈 유저키
		public int				awayTeamScore;			// 어웨이팀 점수
		public int				homeTeamScore;			// 홈팀 점수
		public int				latestInningScore;		// 이닝 점수
		public int				inningState;
		public ExpireTimer		pushTimer;				// 알림시간

		public InningType		pushInningType;			// 알림시간 체크용
		public bool isPushed { get { return (inningType != pushInningType) ? true : false; } }

		/// <summary>
		/// This property is write-only: the value is narrowed to float and used to start pushTimer.
		/// </summary>
		public double remainTurnTime { set { pushTimer.Active((float)value); } }
		public bool isMyHome { get; private set; }
		public bool isMyTurn { get; private set; }
		/// <summary>
		/// Must run after awayUserIDx, homeUserIDx and inningType are set. isMyHome and isMyTurn
		/// are cached and go stale when those fields change.
		/// </summary>
		public void Adjust()
		{
			isMyHome	= Utility.IsMyHome(awayUserIDx, homeUserIDx);
			isMyTurn	= Utility.IsMyTurn(inningType, isMyHome);
		}
		public MatchInfo()
		{ }
	}
    public class MatchInfoEx
    {
		public UInt32			matchIDx;
		public bool				isMatchEnd;
		public Match.TeamInfo	awayTeamInfo;
		public Match.TeamInfo	homeTeamInfo;
		public Match.GameResult	matchResult;

		public MatchInfoEx()
		{ }
    
		// 내림정렬
		public static int Compare(MatchInfoEx left, MatchInfoEx right)
		{
			// Compares rather than subtracting, since matchIDx is unsigned and a difference would
			// wrap.
			if (left.matchIDx < right.matchIDx)
				return 1;
			if (left.matchIDx > right.matchIDx)
				return -1;
			return 0;
		}
	}

	public class MatchReward
	{
		public UInt32	matchIDx;				// 매치IDx
		public bool		isMatchEnd;
		public int		addActivePoint;			// 증가포인트
		public int		sumActivePoint;			// 현재포인트
		public ItemUnit	rewardItem;
		public int		eventRatio;

		public MatchReward()
		{ }

		/// <summary>
		/// Gold is stored as the game-money item's id with the gold amount. When itemID is also
		/// positive it overwrites both, so only one reward is kept, and with both at zero
		/// rewardItem is left as it was. Example: gold 500 and itemID 0 give the money item with
		/// count 500; gold 500, itemID 7 and count 2 give item 7 with count 2.
		/// </summary>
		public void SetReward(int gold, int itemID, int itemCount)
		{
			if (0 < gold)
			{
				ItemTBLData item = ItemTBL.GetDataByCategory(ITEM_EFFECT_CATEGORY.GameMoney);
				rewardItem.itemID = (item != null) ? item.uID : 0;
				rewardItem.itemCount = gold;
			}
			if (0 < itemID)
			{
				rewardItem.itemID = itemID;
				rewardItem.itemCount = itemCount;
			}
		}
	}

    public static class Utility
    {
		public static TurnVersusManager tVsMgr { get { return Singleton<TurnVersusManager>.Inst; } }
		public static CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
		public static int userKey
		{
			get			{ return Singleton<UserBase>.Inst.nUserKey; }
		}
		public static int userTeamNO
		{
			get			{ return Singleton<UserBase>.Inst.TeamNo; }
		}
		public static int userTeamID
		{
			// Converts the stored team number to a team ID on each read.
			get			{ return Manage.Utility.GetTeamIDFromTeamNO(userTeamNO); }
		}

		/// <summary>
		/// Matches the logged-in user's key against both sides, checking away first. If neither
		/// matches, it logs an error, pauses the editor with Debug.Break and reports the user as
		/// away.
		/// </summary>
		public static bool IsMyHome(int awayUserIDx, int homeUserIDx)
		{
			if (userKey == awayUserIDx)
				return false;
			if (userKey == homeUserIDx)
				return true;

			Debug.LogErrorFormat("[TURN.VS] user key is error! : User({0}), Away({1}), Home({2})", 
				userKey, awayUserIDx, homeUserIDx);
			Debug.Break();
			return false;
		}
		/// <summary>
		/// The home side attacks in the bottom half and the away side in the top half, so this is
		/// true when the user's side is batting.
		/// </summary>
		public static bool IsMyTurn(InningType inningType, bool isMyHome)
		{
			if (isMyHome)
				return (inningType == InningType.Bottom) ? true : false;
			return (inningType == InningType.Top) ? true : false;
		}

		public static int playRoster
		{
			// Reading goes through Roster.Utility, while writing stores straight to PlayerPrefs
			// under the same key.
			get			{ return Roster.Utility.GetRosterRegister("TurnVsRoster"); }
			set			{ PlayerPrefs.SetInt("TurnVsRoster", value); }
		}

		public static string GetGradeIcon(int point)
		{
			TurnVersusActivePointGrade gradeData = TurnVersusActivePointGradeTBL.GetDataByPoint(point);
			// Missing grade data gives null here but "-" from GetSubGradeIcon.
			return (gradeData != null) ? gradeData.MainGradeIcon : null;
		}
		public static string GetSubGradeIcon(int point)
		{
			TurnVersusActivePointGrade gradeData = TurnVersusActivePointGradeTBL.GetDataByPoint(point);
			return (gradeData != null) ? gradeData.SubGradeIcon : "-" ;
		}

		public static bool BuildRealPlayerRecords(Match.DataManager matchMgr, FieldType fieldType)
		{
			Match.TeamInfo teamInfo = matchMgr.teamMgr.GetTeam(fieldType);
			if (teamInfo == null)
				return false;
			Match.GameLoader gameLoader = matchMgr.gameLoader;
			// When the match manager has no loader yet, a new one is created with the manager's
			// play type and quick flag and handed to ApplyGameLoader.
			if (gameLoader == null)
			{
				gameLoader = new Match.GameLoader();
				gameLoader.playType = matchMgr.playType;
				gameLoader.playQuick = matchMgr.playQuick;
				matchMgr.ApplyGameLoader(gameLoader);
			}
			if (gameLoader == null)
				return false;
			List<IRecord> teamSeasonRecords = new List<IRecord>(36);
			// Null player slots are skipped; every other player becomes a RealRecord.
			foreach (PlayerBase player in teamInfo.players)
			{
				if (player == null)
					continue;
				teamSeasonRecords.Add(new RealRecord(player));
			}
			// The list goes to the loader side that matches the team's own field type. Any other
			// field type assigns nothing but still returns true.
			switch (teamInfo.fieldType)
			{
			case FieldType.Home: gameLoader.homeTeamInfo.seasonRecords = teamSeasonRecords; break;
			case FieldType.Away: gameLoader.awayTeamInfo.seasonRecords = teamSeasonRecords; break;
			}
			return true;
		}

		/// <summary>
		/// Reads info.isMyTurn, so info.Adjust must have run, while isMyHome is recomputed here.
		/// When no case applies, inningState is 0, the strings are looked up with id 0 and false is
		/// returned.
		/// </summary>
		public static bool GetStringByMatchState(MatchInfo info, out string stateTitle, out string stateDesc)
		{
			byte state = 0;
			bool isDefault = false;

			bool isMyTurn  = info.isMyTurn;
			bool isMyHome  = Utility.IsMyHome(info.awayUserIDx, info.homeUserIDx);

			int ourPoint   = isMyHome ? info.homeTeamScore : info.awayTeamScore;	// 우리 점수
			int yourPoint  = !isMyHome ? info.homeTeamScore : info.awayTeamScore;	// 상대 점수
			int inniamPoint= info.latestInningScore;								// 이닝 점수
			// Positive means the user leads. For example, a home user at 5-3 gives ourPoint 5,
			// yourPoint 3 and winPoint 2.
			int winPoint   = ourPoint - yourPoint;									// (내 팀 점수 - 상대 팀 점수)

			#region
			if (isMyTurn)			// 공격중인가? (공격중인경우)
			{
				// 현재 점수가 동률일 경우.
				// 득점이 있을경우
				if (0 == winPoint)
				{
					if (0 < inniamPoint)
					{
						state = 4;
					}
					else
					{
						isDefault = true;
					}
				}
				// 현재 점수가 역전될 경우.
				// 득점이 있을경우
				else if (0 > winPoint)
				{
					if (0 < inniamPoint)
					{
						// Example: trailing 2-4 with 3 in the inning gives -2 + 3 = 1, so state 2.
						// Trailing 0-3 fails the ourPoint check and falls to the defaults.
						if (0 < ourPoint && 0 <= winPoint + inniamPoint)		// 대량 득점 가능성
						{
							state = 2;
						}
						else
						{
							isDefault = true;
						}
					}
					else
					{
						isDefault = true;
					}
				}
				// 현재 점수가 우리 팀이 이길 경우.
				else
				{
					isDefault = true;
				}

				// 이닝 점수에 따른 변경.
				if (isDefault)
				{
					// 이닝 점수가 4점 이상일 경우
					if (4 <= inniamPoint)
					{
						state = 6;
					}
					// 점수차가 10점 이상인 경우
					else if (10 <= winPoint)
					{
						state = 9;
					}
					// 3점차가 없는경우 접전 상황.
					else if (-2 <= winPoint && winPoint <= 2)
					{
						// A 0-0 game stays at state 0 even though the difference is within two.
						if (0 < ourPoint || 0 < yourPoint)
						{
							state = 7;
						}
					}
				}
			}
			#endregion
			// 수비중인경우.
			else
			{
				// 현재 점수가 동률일 경우.
				if (0 == winPoint)
				{
					// 상대팀이 득점을 하고 있는경우 경계경보
					if (0 < inniamPoint)
					{
						state = 3;
					}
					else
					{
						isDefault = true;
					}
				}
				// 현재 점수가 유리할 경우.
				else if (0 < winPoint)
				{
					if (0 < inniamPoint)
					{
						// 상대팀 득점중이지만 꼼작을 못하는 경우.
						if (0 == yourPoint && 0 == ourPoint - inniamPoint)
						{
							// Reached when the opponent has no runs and ourPoint equals the inning
							// score.
							state = 8;
						}
						else if (0 < yourPoint && 0 <= inniamPoint - winPoint)		// 득점을 하고 있으며 역전될 가능성.
						{
							// Example: leading 5-2 with 3 in the inning gives 3 - 3 = 0, so state
							// 1.
							state = 1;
						}
						else
						{
							isDefault = true;
						}
					}
					else
					{
						isDefault = true;
					}
				}
				// 현재 점수가 불리할 경우.
				else
				{
					isDefault = true;
				}

				// 이닝 점수에 따른 변경.
				if (isDefault)
				{
					// 4점 이상 뽑고 있는경우 긴장태세
					if (4 <= inniamPoint)
					{
						state = 5;
					}
					// 점수차가 10점 이상인 경우
					else if (10 <= winPoint)
					{
						state = 9;
					}
					// 3점차가 없는경우 접전 상황.
					else if (-2 <= winPoint && winPoint <= 2)
					{
						if (0 < ourPoint || 0 < yourPoint)
						{
							state = 7;
						}
					}
				}
			}

			// 상태에 따른 값 초기화.
			int		tvs_ml_title_id = 0;
			int		tvs_ml_title_des = 0;
			bool	result = true;
			// Each state sets a title id, a description id and the same number in inningState;
			// both ids are passed to Manage.Utility.GetString below.
			switch (state)
			{
			case 1:
				tvs_ml_title_id = 915066;
				tvs_ml_title_des = 915075;
				info.inningState = 1;
				break;
			case 2:
				tvs_ml_title_id = 915067;
				tvs_ml_title_des = 915076;
				info.inningState = 2;
				break;
			case 3:
				tvs_ml_title_id = 915068;
				tvs_ml_title_des = 915077;
				info.inningState = 3;
				break;
			case 4:
				tvs_ml_title_id = 915069;
				tvs_ml_title_des = 915078;
				info.inningState = 4;
				break;
			case 5:
				tvs_ml_title_id = 915070;
				tvs_ml_title_des = 915079;
				info.inningState = 5;
				break;
			case 6:
				tvs_ml_title_id = 915071;
				tvs_ml_title_des = 915080;
				info.inningState = 6;
				break;
			case 7:
				tvs_ml_title_id = 915072;
				tvs_ml_title_des = 915081;
				info.inningState = 7;
				break;
			case 8:
				tvs_ml_title_id = 915073;
				tvs_ml_title_des = 915082;
				info.inningState = 8;
				break;
			case 9:
				tvs_ml_title_id = 915074;
				tvs_ml_title_des = 915083;
				info.inningState = 9;
				break;
			default:
				result = false;
				info.inningState = 0;
				break;
			}
			stateTitle = Manage.Utility.GetString(tvs_ml_title_id);
			stateDesc = Manage.Utility.GetString(tvs_ml_title_des);
			return result;
		}
    };
}
