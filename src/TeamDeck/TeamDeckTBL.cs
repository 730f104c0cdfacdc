using System;
using System.Collections.Generic;
using UnityEngine;

namespace TeamDeck
{
	/// <summary> 영입키 </summary>
	public struct IDs
	{
		public int yearID;
		public int teamID;
		public int kindID;
		public int enchantID;

		/// <summary>
		/// Assigns fields in parameter order as written.
		/// </summary>
		public IDs(int year, int team, int enchant, int kind)
		{
			yearID = year;
			teamID = team;
			kindID = enchant;
			enchantID = kind;
		}
		public bool isYearValid { get { return (0 < yearID) ? (true) : (false); } }
		public bool isTeamValid { get { return (0 < teamID) ? (true) : (false); } }
		public bool isKindValid { get { return (0 < kindID) ? (true) : (false); } }
		public bool isEnchantValid { get { return (0 < enchantID) ? (true) : (false); } }

		/// <summary>
		/// True when any one of the four IDs is positive, not when all of them are.
		/// </summary>
		public bool isValid		{ get { return isYearValid || isTeamValid || isKindValid || isEnchantValid; } }

		/// <summary>
		/// AI decks share the year slot. Reading AI returns yearID, and unknown types read as 0,
		/// which counts as invalid.
		/// </summary>
		public int this[GroupType type]
		{
			get	// type 값으로 멤버 변수 반환
			{
				switch (type)
				{
				case GroupType.Year:		return yearID;
				case GroupType.Team:		return teamID;
				case GroupType.PlayerKind:	return kindID;
				case GroupType.Enchant:		return enchantID;
				case GroupType.AI:			return yearID;
				default:					return 0;
				}
			}
		}

		public bool IsValid(GroupType type)
		{
			return (0 < this[type]) ? (true) : (false);
		}

		/// <summary>
		/// 덱 UID 설정.
		/// </summary>
		public void SetDeckID(int uID)
		{
			// Zero or negative UIDs are ignored and leave the current IDs unchanged. An unknown
			// positive UID makes GetData log an error, then the null data is ignored.
			if (0 < uID) {
				SetDeckID(TeamDeckTBL.GetData(uID));
			}
		}

		/// <summary>
		/// 덱 데이터 설정.
		/// </summary>
		public void SetDeckID(TeamDeckData data)
		{
			if (data != null) {
				SetDeckID(data.groupType, data.uID);
			}
		}

		/// <summary>
		/// 덱 데이터 설정.
		/// </summary>
		public void SetDeckID(GroupType type, int uID)
		{
			// AI writes into yearID, so setting an AI deck replaces any Year deck and the reverse.
			// Unlisted group types are ignored.
			switch (type)
			{
			case GroupType.Year:		yearID = uID;	break;
			case GroupType.Team:		teamID = uID;	break;
			case GroupType.PlayerKind:	kindID = uID;	break;
			case GroupType.Enchant:		enchantID = uID;break;
			case GroupType.AI:			yearID = uID;	break;
			}
		}
		/// <summary>
		/// 해당하는 타입의 번외수치 총합을 반환.
		/// </summary>
		public int GetStatTotal(PlayerAddStat type)
		{
			int nTotal = 0;
			nTotal += GetStat(GroupType.Year, type);
			nTotal += GetStat(GroupType.Team, type);
			nTotal += GetStat(GroupType.PlayerKind, type);
			nTotal += GetStat(GroupType.Enchant, type);

			return nTotal;
		}

		/// <summary> 해당하는 타입의 번외수치를 반환. </summary>
		public int GetStat(GroupType type, PlayerAddStat addType)
		{
			// A slot with no deck adds 0. A missing table row also gives 0, after the error log in
			// GetData.
			int uID = this[type];
			if (0 < uID)
			{
				TeamDeckData data = TeamDeckTBL.GetData(uID);
				if (data != null) {
					return data[addType];
				}
			}

			return 0;
		}
		/// <summary>
		/// 각 스텟별 번외수치 합계를 배열 데이터로 리턴.
		/// </summary>
		public int[] GetTotalStatsArray()
		{
			// The array is indexed by PlayerAddStat value, so it relies on the stat enum running 0
			// to Max-1 with no gaps.
			int[] addStats = new int[(int)PlayerAddStat.Max];
			for (int nType = 0; nType < addStats.Length; ++nType) {
				addStats[nType] = GetStatTotal((PlayerAddStat)nType);
			}
			return addStats;
		}
	}

	/// <summary>
	/// Requirement a deck places on a player. A field of 0 or less means no requirement, except
	/// that kind 99 has its own meaning.
	/// </summary>
	public class Terms : ITermsInfo
	{
		#region● Properties
		
		public int team				{get;set;}	// 팀 Group ID정보
		public int kind				{get;set;}	// 선수종류
		public int year				{get;set;}	// 년 Group ID정보
		/// <summary>
		/// Reports the minimum enchant as the single enchant value.
		/// </summary>
		public int enchant			{get { return enchant_min; }}	// 인챈트
		public int enchant_min		{get;set;}	// 인챈트 Min
		public int enchant_max		{get;set;}	// 인챈트 Max
		public int position			{get;set;}	// 포지션
		public int foreigner		{get;set;}	// 외인여부
		public int count			{get;set;}	// 필요수량
		public bool isYearJoker		{ get { return false; } }
		public bool isTeamJoker		{ get { return false; } }

		#endregion

		#region● Methods
		
		/// <summary>
		/// Condition types come from table column pairs. 1 is position, 2 is foreigner (any
		/// positive value stored as 1), 3 is minimum enchant, 4 is maximum enchant. Other types are
		/// ignored.
		/// </summary>
		public void AddTerms(int type, int value)
		{
			switch (type) {
			case  1: position = value; break;
			case  2: foreigner = (0<value)? (1) : (0); break;
			case  3: enchant_min = value; break;
			case  4: enchant_max = value; break;
			}
		}

		/// <summary>
		/// Every requirement that is set must hold. The first failure returns false.
		/// </summary>
		public bool IsSatisfy(ITermsInfo playerInfo)
		{
			// 팀
			if (0 < team)
			{
				// A player flagged as team joker passes the team check whatever its team.
				if (playerInfo.isTeamJoker == false &&
					playerInfo.team != team)		{return false;}
			}

			// Kind 99 rejects only players of kind 1 and accepts every other kind.
			if (kind == 99) {
				// kind가 99면 일반만 보유할 수 있다.
				if (playerInfo.kind == 1)			{return false;}
			}
			else {
				if (0 < kind)
				{
					if (playerInfo.kind != kind)	{return false;}
				}
			}

			// 년도
			if (0 < year)
			{
				if (playerInfo.isYearJoker == false &&
					playerInfo.year != year)		{return false;}
			}

			// 최소 인챈트
			if (0 < enchant_min)
			{
				// Both enchant bounds are inclusive. For example, min 3 and max 5 accept 3, 4 and
				// 5.
				if (playerInfo.enchant < enchant_min)	{return false;}
			}
			// 최대 인챈트
			if (0 < enchant_max)
			{
				if (enchant_max < playerInfo.enchant)	{return false;}
			}

			// 포지션
			if (0 < position)
			{
				if (position != playerInfo.position)	{return false;}
			}
			// 외인여부
			if (0 < foreigner)
			{
				if (foreigner != playerInfo.foreigner)	{return false;}
			}

			return true;
		}

		/// <summary>
		/// 인챈트 조건이 있는지 확인.
		/// </summary>
		public bool IsEnchantTerms()
		{
			if (0 < enchant_min) return true;
			if (0 < enchant_max) return true;

			return false;
		}

		#endregion
	}

	/// <summary>
	/// Filter used by SearchTeamDeck. The static min and max year are shared across all instances
	/// and are filled while the deck table loads.
	/// </summary>
	public class SearchInfo
	{
		#region● Member Variables
		public static int minYear		= 0;	// Year Min
		public static int maxYear		= 0;	// Year Max
		#endregion

		#region● Properties
		public GroupType groupType;		// 덱 종류
		public int team;				// 팀
		public int yearStart;			// 년 시작
		public int yearEnd;				// 년 끝
		public Grade grade;				// 등급
		public bool isNonTeam;			// 무소속 선수 포함여부
		#endregion

		#region● Methods
		public SearchInfo() { }
		public SearchInfo(GroupType _groupType, int _team, int _yearStart, int _yearEnd, Grade _grade, bool _nonTeam = false) {
			groupType	= _groupType;
			team		= _team;
			yearStart	= _yearStart;
			yearEnd		= _yearEnd;
			grade		= _grade;
			isNonTeam	= _nonTeam;
		}
		/// <summary> 기록된 년도 삭제 </summary>
		public static void ClearYear() {
			minYear = maxYear = 0;
		}
		/// <summary> 년도 최소/최대 세팅 </summary>
		public static void InputYear(int year) {
			// Zero years are skipped, and 0 in min or max means no value yet. For example, inputs
			// 2003, 1998 and 2010 give a range of 1998 to 2010.
			if (year == 0)				return;
			if (minYear == 0 || year < minYear) minYear = year;	// 최소
			if (maxYear == 0 || maxYear < year) maxYear = year;	// 최대
		}
		#endregion
	}
}


/// <summary>
/// One row of the team deck table: its conditions, grade and per-stat bonuses.
/// </summary>
public class TeamDeckData
{
	#region● Member Variables

	#region 멤버 변수 [TBL]
	public int					uID;	// ID
	public int					stringNo;
	public TeamDeck.GroupType	groupType;
	public int					orderNo;
	public TeamDeck.Terms		deckTerms;
	public TeamDeck.Grade		deckGrade;
	public string				deckIcon;
	public int[]				addStat;
	#endregion

	/// <summary>
	/// Not filled from the table. The default is false here.
	/// </summary>
	public bool					usableDeck;
	public int					playerCount;
	#endregion

	#region● Constructor
	public TeamDeckData()
	{
		deckTerms	= new TeamDeck.Terms();
		deckIcon	= null;
		addStat		= new int[(int)PlayerAddStat.Max];
		usableDeck	= false;
	}
	#endregion

	#region● Properties
	/// <summary> 지정한 타입의 능력치 반환(set도) </summary>
	public int this[PlayerAddStat type]
	{
		get
		{
			// Stat indexes past the array read as 0, and writes to them are dropped.
			if (addStat != null && (int)type < addStat.Length) {
				return addStat[(int)type];
			}
			return 0;
		}
		set
		{
			if (addStat != null && (int)type < addStat.Length) {
				addStat[(int)type] = value;
			}
		}
	}
	#endregion

	#region● Methods
	/// <summary>
	/// 탐색 조건을 만족하는지 확인.
	/// </summary>
	public bool IsSatisfy(TeamDeck.SearchInfo sInfo)
	{
		// 덱 종류가 다르면 제외
		if (groupType != sInfo.groupType)			return false;

		// 팀 체크
		if (-1 < sInfo.team && // 팀 설정이 활성화 되어있고...
			deckTerms.team != sInfo.team)			return false;

		// 년도 체크
		if (0 < sInfo.yearStart && 0 < sInfo.yearEnd)
		{
			if (deckTerms.year < sInfo.yearStart)	return false;
			if (sInfo.yearEnd < deckTerms.year)	return false;
		}

		// 등급 체크 : 0번은 ALL.
		if (0 < (int)sInfo.grade && deckGrade != sInfo.grade)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 인챈트 조건이 있는지 확인.
	/// </summary>
	public bool IsEnchantTerms()
	{
		return deckTerms.IsEnchantTerms();
	}
	#endregion

	#region● Static Method

	/// <summary>
	/// 정렬 비교 메소드.
	/// </summary>
	public static int Compare(TeamDeckData left, TeamDeckData right)
	{
		if (left.deckGrade > right.deckGrade)		return 1;
		if (left.deckGrade < right.deckGrade)		return -1;

		if (left.deckTerms.year > right.deckTerms.year)	return 1;
		if (left.deckTerms.year < right.deckTerms.year)	return -1;

		if (left.deckTerms.team > right.deckTerms.team)	return 1;
		if (left.deckTerms.team < right.deckTerms.team)	return -1;

		if (left.uID > right.uID)					return 1;
		if (left.uID < right.uID)					return -1;

		return 0;
	}

	/// <summary>
	/// 순서 번호 비교 메소드.
	/// </summary>
	public static int CompareOrderNumber(TeamDeckData left, TeamDeckData right)
	{
		// orderNo comes first, and ties fall back to Compare.
		if (left.orderNo > right.orderNo)		return 1;
		if (left.orderNo < right.orderNo)		return -1;

		return Compare(left, right);
	}
	#endregion
}

/// <summary>
/// 팀 덱 테이블.
/// </summary>
public class TeamDeckTBL : Singleton<TeamDeckTBL>, ITable
{
	#region● Member Variables
	private Dictionary<int, TeamDeckData> dicData				= null;	// 팀 덱
	/// <summary>
	/// Distinct team IDs in load order. 0 is included if any row has no team.
	/// </summary>
	private List<int> lstTeamGroupIDs							= null;	// 팀 덱에 등록할 팀 ID(T_GROUP 테이블의 ID)
	#endregion

	#region● ToString
	public TeamDeckTBL() {
		dicData = new Dictionary<int, TeamDeckData>();
		lstTeamGroupIDs = new List<int>();
	}
	public new string ToString() {
		return string.Format("TeamDeckTBL({0},{1}) Year({2}~{3})", dicData.Count, lstTeamGroupIDs.Count, TeamDeck.SearchInfo.minYear, TeamDeck.SearchInfo.maxYear);
	}
	#endregion

	#region● Table Functions
	public bool Initialize() {
		return LoadData("TBL", "TeamDeckTBL");
	}
	public void Destroy() {
		// Also clears the static year range, because only this table fills it.
		dicData.Clear();
		lstTeamGroupIDs.Clear();

		// ID 삭제
		TeamDeck.SearchInfo.ClearYear();
	}

	private bool LoadData(string path, string file) {
		TableReader Reader = new TableReader();
		if (!Reader.Open(path, file, false)) return false;

		// Loop
		string[] strArray;
		while(Reader.ReadLine(out strArray)) {
			TeamDeckData data = new TeamDeckData();
			int iSubValue = 0;

			data.uID				= int.Parse(strArray[iSubValue++]);	// [int:__] ID
			data.stringNo			= int.Parse(strArray[iSubValue++]);	// [int:255] 문자열 ID
			data.groupType			= (TeamDeck.GroupType)int.Parse(strArray[iSubValue++]);	// [int:2] 팀 그룹
			data.orderNo			= int.Parse(strArray[iSubValue++]);	// [int:2] 팀 그룹내 순서
			data.deckTerms.team		= int.Parse(strArray[iSubValue++]);	// [int:_] 팀 ID
			data.deckTerms.kind		= int.Parse(strArray[iSubValue++]);	// [int:_] 선수종류
			data.deckTerms.year		= int.Parse(strArray[iSubValue++]);	// [int:_] 년도
			data.deckTerms.count	= int.Parse(strArray[iSubValue++]);	// [int:1] 필요수량
			// Grade is parsed from the enum name, so the column text must match a Grade member
			// exactly, or Enum.Parse throws.
			data.deckGrade			= (TeamDeck.Grade)System.Enum.Parse(typeof(TeamDeck.Grade), strArray[iSubValue++]);// [str:1] 덱 그룹 내 등급
			// Three (condition type, value) pairs follow. Argument evaluation is left to right, so
			// the type is read before the value.
			data.deckTerms.AddTerms(int.Parse(strArray[iSubValue++]), int.Parse(strArray[iSubValue++]));
			data.deckTerms.AddTerms(int.Parse(strArray[iSubValue++]), int.Parse(strArray[iSubValue++]));
			data.deckTerms.AddTerms(int.Parse(strArray[iSubValue++]), int.Parse(strArray[iSubValue++]));	// 조건타입, 수치
			// Stat bonus columns must keep this order. Any shift moves every later stat.
			data.addStat[(int)PlayerAddStat.ATTACK]				= int.Parse(strArray[iSubValue++]);	// [int:_] 공격력
			data.addStat[(int)PlayerAddStat.STABILITY]			= int.Parse(strArray[iSubValue++]);	// [int:_] 안정감
			data.addStat[(int)PlayerAddStat.STAMINA]			= int.Parse(strArray[iSubValue++]);	// [int:_] 지구력
			data.addStat[(int)PlayerAddStat.SPEED]				= int.Parse(strArray[iSubValue++]);	// [int:_] 구속
			data.addStat[(int)PlayerAddStat.CONTROL]			= int.Parse(strArray[iSubValue++]);	// [int:_] 제구력
			data.addStat[(int)PlayerAddStat.BREAK]				= int.Parse(strArray[iSubValue++]);	// [int:_] 변화구
			data.addStat[(int)PlayerAddStat.RELIEF_AFFINITY]	= int.Parse(strArray[iSubValue++]);	// [int:_] 구원적성
			data.addStat[(int)PlayerAddStat.BATTING]			= int.Parse(strArray[iSubValue++]);	// [int:_] 타격
			data.addStat[(int)PlayerAddStat.POWER]				= int.Parse(strArray[iSubValue++]);	// [int:_] 파워
			data.addStat[(int)PlayerAddStat.RUNNING]			= int.Parse(strArray[iSubValue++]);	// [int:_] 주력
			data.addStat[(int)PlayerAddStat.STEAL]				= int.Parse(strArray[iSubValue++]);	// [int:_] 도루
			data.addStat[(int)PlayerAddStat.FIELDING]			= int.Parse(strArray[iSubValue++]);	// [int:_] 수비력
			data.addStat[(int)PlayerAddStat.THROW]				= int.Parse(strArray[iSubValue++]);	// [int:_] 송구
			data.addStat[(int)PlayerAddStat.EYE]				= int.Parse(strArray[iSubValue++]);	// [int:_] 선구안

			// 데이터 추가
			AddData(data);
		}

		Reader.Close();

		return true;
	}

	private void AddData(TeamDeckData data)
	{
		// Dictionary.Add throws on a duplicate uID, which stops the load.
		dicData.Add(data.uID, data);

		if (!lstTeamGroupIDs.Contains(data.deckTerms.team)) {
			lstTeamGroupIDs.Add(data.deckTerms.team);
		}

		if (0 < data.deckTerms.year) {
			TeamDeck.SearchInfo.InputYear(data.deckTerms.year);
		}
	}
	#endregion

	#region● 클래스 GET 함수
	public static List<int> GetTeamGroupIDs() {
		return (Inst.lstTeamGroupIDs);
	}
	#endregion

	#region● 클래스 부가 함수
	public static TeamDeckData GetData(int uID)
	{
		TeamDeckData data = null;
		// Logs an error and returns null for an unknown ID.
		if (Inst.dicData.TryGetValue(uID, out data) == false) {
			Debug.LogErrorFormat("[TBL] {0} : TeamDeck ID({1}) is not exists!", Inst.ToString(), uID);
		}

		return data;
	}
	/// <summary>
	/// 탐색 조건에 적합한 팀 덱 리스트를 반환.
	/// </summary>
	public static bool SearchTeamDeck(TeamDeck.SearchInfo sInfo, out List<TeamDeckData> deckList)
	{
		// Never returns null. The list is empty when the method returns false. Order follows
		// dictionary enumeration, so callers that need an order must sort.
		deckList = new List<TeamDeckData>();
		foreach (KeyValuePair<int, TeamDeckData> pair in Inst.dicData) {
			if (pair.Value.IsSatisfy(sInfo)) {
				deckList.Add(pair.Value);
			}
		}

		return (0 < deckList.Count)? (true) : (false);	// 리스트가 있으면 TRUE
	}

	/// <summary>
	/// 해당 타입의 TeamDeck 리스트.
	/// </summary>
	public static bool GetTeamDeckList(TeamDeck.GroupType _type, out List<TeamDeckData> deckList)
	{
		deckList = new List<TeamDeckData>();
		foreach (KeyValuePair<int, TeamDeckData> pair in Inst.dicData) {
			if (pair.Value.groupType == _type) {
				deckList.Add(pair.Value);
			}
		}

		return (0 < deckList.Count)? (true) : (false);	// 리스트가 있으면 TRUE
	}
	#endregion
}
