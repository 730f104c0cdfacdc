/*
 * Client-side state for the club occupation mode. OccupyManager owns the per-stadium Occupy
 * entries, the local club (an OccupyClub with field rows and per-field parties of OccupyUser
 * slots), the buff selection and the current OccupyMatch. Lookups are linear scans by field index,
 * slot index, user key or stadium ID. Several Add methods replace an existing entry with the same
 * key by removing it and appending the new one, which moves it to the end of the list. Win, draw,
 * lose and point records are kept per field in OccupyRateInfos, which builds a summed total on
 * request, and team-size limits are read from the define table on every access.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Club
{
	[System.Serializable]
	public class OccupyBuff
    {
        /// <summary>
        /// One flag per buff type, indexed by the integer value of the buff type; GetSelectBuffCost
        /// in OccupyManager relies on that index-to-type mapping.
        /// </summary>
        public bool[] selectBuff;

        public OccupyBuff()
        {
            Clear();
        }

        public void Clear()
		{
			// Allocates a fresh four-slot array rather than clearing the existing one, so any
			// outside reference to the old array stops tracking this object.
			selectBuff = new bool[ 4 ];

			for( int i = 0; i < selectBuff.Length; i++ )
			{
				selectBuff[ i ] = false;
			}
		}

        public void SelectBuff(int type, bool isActive)
        {
            // Types at or above the array length are ignored, so with four slots a call with type
            // 4 changes nothing.
            if (selectBuff.Length <= type) { return; }
            else if (null != selectBuff) { selectBuff[type] = isActive; }
        }

        public bool GetBuffState(int type)
        {
            // Out-of-range types read as not selected instead of throwing.
            if (selectBuff.Length <= type) { return false; }
            else if (null == selectBuff) { return false; }
            return selectBuff[type];
        }
    }

    [System.Serializable]
	public class OccupyParty
	{
        /// <summary>
        /// Slots are matched by field and slot index (IsFindUser), not by list position, so list
        /// order can change without affecting lookups by field and slot.
        /// </summary>
        public List<OccupyUser> users { get; private set; }

        public int matchIdx;                        //> 매칭설정
        public int fieldIdx;
        public OccupyRateInfo partyPoint;           //> 팀(필드별) 승패포인트

        /// <summary>
        /// Read from the define table on every access, so a table change is reflected immediately
        /// in IsAbleSubmit and SetUsers.
        /// </summary>
        public int minUserCount { get { return ClubOccupyDefineTBL.GetData(ClubOccupyDefine.TeamMemberMin); } }
        public int maxUserCount { get { return ClubOccupyDefineTBL.GetData(ClubOccupyDefine.TeamMemberMax); } }
        public bool isAbleSubmit { get { return IsAbleSubmit(); } }

        public OccupyParty()
        {
            // maxUserCount only sets the initial capacity here; the list stays empty until
            // SetUsers or Add fills it.
            users = new List<OccupyUser>(maxUserCount);
            // fieldIdx still holds its default 0 at this point, so partyPoint starts with field ID
            // 0.
            partyPoint = new OccupyRateInfo(fieldIdx);
        }

		public void Clear()
		{
            // Resets each user in place and keeps the list length, so slot objects survive a
            // Clear.
            for (int i = 0; i < users.Count; i++) { users[i].Clear(); }
            partyPoint.Reset();
        }

        public void SetUsers()
        {
            // Appends one slot per allowed member, numbered from 1, for the current fieldIdx. For
            // example, with a maximum of 5 it adds slots 1 to 5. Nothing is removed first, so set
            // fieldIdx before calling this and call it only once per party.
            for (int i = 0; i < maxUserCount; i++)
            {
                int idx = i + 1;
                users.Add(new OccupyUser(fieldIdx, idx));
            }
        }

        public void Add(OccupyUser _user)
        {
            if (null == _user) { return; }

            // Only the first user with the same field and slot is removed; the new user is then
            // appended at the end, so call Sort_Party afterwards if order matters.
            for (int i = 0; i < users.Count; i++)
            {
                if (users[i].IsFindUser(_user.fieldIdx, _user.slotIdx))
                {
                    users.Remove(users[i]);
                    break;
                }
            }

            users.Add(_user);
        }

        /// <summary>
        /// Removes every entry with the key; the index steps back after a removal, so the entry that
        /// slides into its place is checked too.
        /// </summary>
        public void Remove(int _userKey)
        {
            for (int i = 0; i < users.Count; i++)
            {
                if (users[i].userKey == _userKey)
                {
                    users.Remove(users[i]);
                    i--;
                }
            }
        }

        public OccupyUser Get(OccupyUser _user)
        {
            if (null == _user) { return null; }

            foreach (OccupyUser user in users)
            {
                // Compares references, so this returns the argument itself only if that exact
                // instance is in the list.
                if (user == _user) { return user; }
            }

            return null;
        }

        public OccupyUser At(int _userKey)
        {
            // User keys below 1 are treated as empty slots and never matched.
            if (_userKey < 1) { return null; }

            foreach (OccupyUser user in users)
            {
                if (user.IsFindUser(_userKey)) { return user; }
            }

            return null;
        }

        public OccupyUser At(int _fieldIdx, int _slotIdx)
        {
            foreach (OccupyUser user in users)
            {
                if (user.IsFindUser(_fieldIdx, _slotIdx)) { return user; }
            }

            return null;
        }

        public bool IsAbleSubmit()
        {
            if (null == users) { return false; }
            // Both bounds are inclusive. For example, with min 3 and max 5, a party of 3, 4 or 5
            // users can submit.
            return (minUserCount <= users.Count && users.Count <= maxUserCount);
        }

        public bool IsFindParty(int _fieldIdx)
        {
            return (fieldIdx == _fieldIdx);
        }

        /// <summary>
        /// Clears the pending change record for the user found by key; an unknown key is ignored.
        /// </summary>
        public void Reset_ChangeInfo(int _userKey)
        {
            OccupyUser user = At(_userKey);
            if (null == user) { return; }
            user.changeInfo.Clear();
        }

        public void Reset_ChangeInfo(int _fieldIdx, int _slotIdx)
        {
            OccupyUser user = At(_fieldIdx, _slotIdx);
            if (null == user) { return; }
            user.changeInfo.Clear();
        }

        public void Refresh_ChangeInfo(int _userKey, int _reqSec)
        {
            OccupyUser user = At(_userKey);
            if (null == user) { return; }
            // Stamps the change record with the local player's key and the requested seconds, not
            // with the target user's key.
            user.changeInfo.Set(UserBase.Inst.nUserKey, _reqSec);
        }
        
        public void Reset_UserInfo(int _userKey)
        {
            // A key below 1 is ignored, so blank slots are never reset.
            if (_userKey < 1) { return; }

            // The matching entry is replaced by a new blank user rather than removed, which keeps
            // the list length and the position of the other slots unchanged.
            OccupyUser user = new OccupyUser();
            for (int i = 0; i < users.Count; i++)
            {
                if (users[i].IsFindUser(_userKey))
                {
                    users[i] = user;
                    break;
                }
            }
        }

        /// <summary>
        /// Replaces the first user at the given field and slot in place; if no slot matches,
        /// nothing is added, unlike Add.
        /// </summary>
        public void Refresh_UserInfo(int _fieldIdx, int _slotIdx, OccupyUser _user)
        {
            for (int i = 0; i < users.Count; i++)
            {
                if (users[i].IsFindUser(_fieldIdx, _slotIdx))
                {
                    users[i] = _user;
                    break;
                }
            }
        }

        public void Sort_Party()
        {
            users.Sort(Utility.CompareByOccupyParty);
        }
    }

    [System.Serializable]
    public class OccupyField
    {
        /// <summary>
        /// Wrapped by newMatchTime, which reads its seconds and re-arms it through Active.
        /// </summary>
        public ExpireTimer  newMatchTimer;              //> 닷컴에서 제공하는 다음시간까지 시간.
        public int      joinCount;                      //> 오늘 점령전 참여해야할 남아있는 횟수
        public int      myRank;
        public int      stadiumID;     
        public int      fieldIdx;                       //> 필드별 고유번호

        /// <summary>
        /// Setting this value restarts the timer with the new number of seconds instead of storing
        /// a plain field.
        /// </summary>
        public int      newMatchTime{ get { return newMatchTimer.seconds; } set { newMatchTimer.Active(value); } }
        public long     fieldPoint;                     //> 필드 포인트
        public int      changeCount;                    //> 바뀐 횟수
        public bool     isJoin;
        /// <summary>
        /// True as soon as changeCount is at least 1.
        /// </summary>
        public bool     isChange { get { return (0 < changeCount) ? true : false; } }
        public string   fieldName { get { return GetFieldName(); }}

        public OccupyField() 
        {
            newMatchTime    = 0;
            fieldPoint      = 0;
            joinCount       = 0;
            myRank          = 0;
            stadiumID       = 0;
            fieldIdx        = 0;
            fieldPoint      = 0;            
            changeCount     = 0;
            isJoin          = false;
        }

        public void Clear()
        {
            newMatchTime    = 0;
            fieldPoint      = 0;
            joinCount       = 0;
            myRank          = 0;
            stadiumID       = 0;
            fieldIdx        = 0;
            fieldPoint      = 0;
            changeCount     = 0;
            isJoin          = false;
        }

        public string GetFieldName()
        {
            // fieldIdx is 1-based while the utility takes a 0-based index, so field 1 is looked up
            // as index 0.
            return Utility.GetFieldName(stadiumID, fieldIdx - 1);
        }
        
        public bool IsFindField(int _fieldIdx)
        {
            return fieldIdx == _fieldIdx;
        }
    }

    [System.Serializable]
    public class OccupyClub
    {
		//	Attributes.
		public ClubBase         clubBase    { get; private set; }	                    //> 클럽 체크 위함.
        public List<OccupyParty> parties    { get; private set; }                       //> [0~6][0~5]
        public List<OccupyField> fields     { get; private set; }                       //> 필드별 참여목록

        public int stadiumID;
        /// <summary>
        /// A club counts as having submitted once it has a stadium ID above 0; SetStadiumID(0) or
        /// Clear withdraws that state.
        /// </summary>
        public bool isSubmit        { get { return (0 < stadiumID) ? true : false; } }
        public int clubPoint        { get; private set; }                               //> 점령전 클럽 포인트

        public bool isJoin;
        public bool isPlayer;
        public int successive;

        public OccupyClub()
        {
            clubBase    = new ClubBase();
            parties     = new List<OccupyParty>();
            fields      = new List<OccupyField>();

            stadiumID   = 0;
            successive  = 0;
            clubPoint   = 0;

            isJoin      = false;
            isPlayer    = false;
        }

        public void Clear()
		{
            clubBase.Clear();
            stadiumID   = 0;
            successive  = 0;
            clubPoint   = 0;
            isJoin      = false;
            isPlayer    = false;

            // Parties and fields are reset in place, not removed, so their counts survive a Clear.
            for (int i = 0; i < parties.Count; i++)
            {
                parties[i].Clear();
            }

            for (int i = 0; i < fields.Count; i++)
            {
                fields[i].Clear();
            }
        }

        public void SetJoinFields(bool isJoin)
        {
            for (int i = 0; i < fields.Count; i++)
            {
                fields[i].isJoin = isJoin;
            }
        }


        /* FIELD */
        public void Add(OccupyField _field)
        {
            if(null == _field) { return; }
            // Fields are appended without any duplicate check, unlike parties, which replace an
            // existing entry with the same field index.
            fields.Add(_field);
        }

        public void Remove(OccupyField _field)
        {
            if (null == _field) { return; }

            for (int i = 0; i < fields.Count; i++)
            {
                if (fields[i] == _field)
                {
                    fields.Remove(_field);
                }
            }
        }

        public OccupyField Get(OccupyField _field)
        {
            if (null == _field) { return null; }

            foreach (OccupyField field in fields)
            {
                if (field == _field) { return field; }
            }

            return null;
        }

        public OccupyField At_Field(int _fieldIdx)
        {
            // Field indices start at 1; lower values return null without scanning.
            if (_fieldIdx < 1) { return null; }

            foreach (OccupyField field in fields)
            {
                if (field.IsFindField(_fieldIdx)) { return field; }
            }

            return null;
        }


        /* PARTY */
        public void Add(OccupyParty _party)
        {
            if (null == _party) { return; }

            for (int i = 0; i < parties.Count; i++)
            {
                // Parties are keyed by fieldIdx. An existing party for the same field is dropped
                // and the new one appended, so there is at most one party per field after each
                // Add.
                if (parties[i].IsFindParty(_party.fieldIdx))
                {
                    parties.Remove(parties[i]);
                    break;
                }
            }

            parties.Add(_party);
        }

        public void Remove(OccupyParty _party)
        {
            if (null == _party) { return; }

            for (int i = 0; i < parties.Count; i++)
            {
                if (parties[i] == _party)
                {
                    parties.Remove(_party);
                }
            }
        }

        public OccupyParty Get(OccupyParty _party)
        {
            if (null == _party) { return null; }

            foreach (OccupyParty party in parties)
            {
                if (party == _party) { return party; }
            }

            return null;
        }

        public OccupyParty At_Party(int _fieldIdx)
        {
            if (_fieldIdx < 1) { return null; }

            foreach (OccupyParty party in parties)
            {
                if (party.IsFindParty(_fieldIdx)) { return party; }
            }

            return null;
        }

        /// <summary>
        /// Blanks the local player's slot in every party by replacing it with a new empty
        /// OccupyUser, keeping each party's slot layout.
        /// </summary>
        public void Reset_UserInfo()
        {
            for (int i = 0; i < parties.Count; i++)
            {
                parties[i].Reset_UserInfo(UserBase.Inst.nUserKey);
            }
        }
        
        //	Methods.
        public void SetStadiumID(int _stadiumID)
        {
            stadiumID = _stadiumID;
        }

        public void SetClubBase(ClubBase _clubBase)
        {
            clubBase = _clubBase;
        }

        public void SetPoint(int _clubPoint)
        {
            clubPoint = _clubPoint;
        }
        
        public bool IsFindClub(int clubKey)
        {
            // Matches on the club key held by clubBase, so SetClubBase must have been called with
            // the right club first.
            return (clubBase.clubKey == clubKey) ? true : false;
        }

        public void Sort_Field()
        {
            fields.Sort(Utility.CompareByOccupyField);
        }
    }

    [System.Serializable]
    public class Occupy
    {
		//	Attributes.
		public OccupyClub								occupiedClub;		//> 점령 중인 클럽 OccupyField 리스트 참조
		/// <summary>
		/// Each entry is reset, not removed, by Clear.
		/// </summary>
		public List<OccupyField>						fields;
		
		public ClubOccupyInfoData		        stadiumInfo;
		public int						        stadiumID;

		public ExpireTimer						startTimer;						//	Event 시작 일자
        /// <summary>
        /// Write-only; assigning it restarts startTimer with the given seconds.
        /// </summary>
        public int              startTime               { set { startTimer.Active(value); } }

        public ExpireTimer						ingTimer;						//	Event 마감 일자
        /// <summary>
        /// Write-only; assigning it restarts ingTimer with the given seconds.
        /// </summary>
        public int              ingTime                 { set { ingTimer.Active(value); } }

        public int                              joinCount;                  // 내가 참여해야하는 경기
        /// <summary>
        /// Filled by OccupyManager.Refresh_UserStadium from the local club's stadium ID and
        /// compared with stadiumID by isUserOccupy.
        /// </summary>
        public int                              userStadiumID;              // 클럽에서 종합 1위로 선택한(점령) 구장 정보

		public bool						        isVaildStadium          { get { return (null == stadiumInfo) ? false : true; } }
		public bool						        isEmptyClub							{ get { return IsEmptyOccupied(); } }
		public bool						        isVaild								{ get { return IsVaildOccupy(); } }
        public bool                             isTodayOccupy                       { get { return IsTodayOccupy(); } }
        public bool                             isUserOccupy                        { get { return IsUserSelectOccupy(); } }

        /// <summary>
        /// Stored by SetPoint.
        /// </summary>
        private int                             occupyPoint;
        
		
        //	Constructors.
		public Occupy()
		{
			occupiedClub	= new OccupyClub();
			stadiumInfo		= new ClubOccupyInfoData();
			fields			= new List<OccupyField>();
		}
		
		public void Clear()
		{
			// Drops the occupying club reference instead of clearing it, so isEmptyClub reports
			// true until SetOccupiedClub is called again.
			occupiedClub = null;

			for (int i = 0; i < fields.Count; i++) { fields[i].Clear(); }
		}
		
		//	Member Methods.
		public void SetStadium()
		{
			// stadiumID must be set before this call. isVaildStadium then reports whether the
			// table returned an entry.
			stadiumInfo = ClubOccupyInfoTBL.GetData( stadiumID );
		}

        public void SetUserStadium(int userStadiumID)
        {
            this.userStadiumID = userStadiumID;            
        }

        /* 점령 구장 클럽 정보 설정 */
		public void SetOccupiedClub( OccupyClub _occupiedClub )
		{
			this.occupiedClub = _occupiedClub;
        }

		public void SetPoint( int _occupyPoint )
		{
            this.occupyPoint = _occupyPoint;
        }

		public bool IsIng()
		{
            // In progress means the start countdown has finished and the end countdown has not.
            return (startTimer.isExpire && !ingTimer.isExpire);
        }

		public bool IsReceive()
		{
            // Neither countdown has finished yet, which is the window before the event starts.
            return (!startTimer.isExpire && !ingTimer.isExpire);
		}

		/* 점령 구장 클럽 정보 확인 */
        bool IsEmptyOccupied()
        {
            if (null == occupiedClub) { return true; }
            // A club key below 1 counts as no occupying club, even when the object exists.
            if (occupiedClub.clubBase.clubKey < 1 ) { return true; }
            return false;
        }

        bool IsTodayOccupy()
        {
            // Projects the start moment by adding the remaining start time to now, then compares
            // only the day-of-month with today. For example, at 23:00 with two hours remaining,
            // the start falls on the next day and this returns false.
            DateTime endTime        = DateTime.Now.AddSeconds( startTimer.remainTime.TotalSeconds );
            DateTime curDateTime    = DateTime.Now;
            return (endTime.Day == curDateTime.Day) ? true : false;
        }

        bool IsVaildOccupy()
        {
            return true;
        }

        bool IsUserSelectOccupy()
        {
            return (stadiumID == userStadiumID) ? true : false;
        }
	}

    [System.Serializable]
    public class OccupyManager
    {
		//	Attributes.
		public List<Occupy>						lstOccupy;
		public OccupyClub						myClub;
        public OccupyBuff                       buff;
        public OccupyMatch                      matchInfo;
        public Match.DataManager                matchDataMgr    { get; private set; }   // 클럽점령전 Manager
        public int                              weeklyIdx;
        public ExpireTimer						weeklyTimer;					// 주간 판타 완료 시간		
        public int weeklyEndSec
        {
            get { return weeklyTimer.seconds; }
            set { weeklyTimer.Active(value); }
        }
		public OccupyUser						myUser                          { get { return Find(); } }
        public OccupyState                      state                           { get; private set; }
        public int resumID;        // 재경기 아이디

        //	Constructors.
		public OccupyManager()
		{		
            // State starts at None and changes only through SetState.
            state = OccupyState.None;		
			myClub              = new OccupyClub();
            buff                = new OccupyBuff();
			lstOccupy           = new List<Occupy>();
            buff                = new OccupyBuff();
            matchInfo           = new OccupyMatch();
            // The match data manager is created once in the constructor for the ClubOccupy game
            // mode.
            matchDataMgr        = new Match.DataManager( Match.GameMode.ClubOccupy );
            weeklyIdx           = 0;
            weeklyEndSec        = 0;
            resumID             = 0;
        }

        //	Methods.
		public void Clear()
		{
            state = OccupyState.None;		
			myClub.Clear();
            buff.Clear();
			matchInfo.Clear();

            for (int i = 0; i < lstOccupy.Count; i++) { lstOccupy[i].Clear(); }

            if( null != matchDataMgr )
            {
                // Destroys the match data manager but keeps the reference; nothing here creates a
                // new one.
                matchDataMgr.Destroy();
            }

            weeklyIdx       = 0;
            weeklyEndSec    = 0;
            resumID         = 0;
        }
		
        public void SetState(OccupyState _state)
        {
            this.state = _state;
        }

        public void Add(Occupy _occupy)
        {
            if(null == _occupy) { return; }
            lstOccupy.Add(_occupy);
        }

        public void Remove(Occupy _occupy)
        {
            if (null == _occupy) { return; }
            for (int i = 0; i < lstOccupy.Count; i++)
            {
                lstOccupy.Remove(_occupy);
            }
        }

        public Occupy Get(Occupy _occupy)
        {
            if(null == _occupy) { return null; }
            foreach(Occupy occupy in lstOccupy)
            {
                if (occupy == _occupy) { return occupy; }
            }
            return null;
        }

        /// <summary>
        /// Returns the first entry whose stadium ID matches, or null if there is none.
        /// </summary>
        public Occupy At(int stadiumID)
        {
            if (null == lstOccupy) { return null; }
            for (int i = 0; i < lstOccupy.Count; i++)
            {
                if (lstOccupy[i].stadiumID == stadiumID) { return lstOccupy[i]; }
            }
            return null;
        }

        /// <summary>
        /// Checks fields 1..parties.Count in turn and returns the local user from the first team
        /// that contains it.
        /// </summary>
        OccupyUser Find()
        {
            if (null != myClub)
            {
                for(int i = 0; i < myClub.parties.Count; i++)
                {
                    OccupyParty party    = myClub.At_Party( i + 1 );
                    if (null != party)
                    {
                        OccupyUser user = party.At( UserBase.Inst.nUserKey );
                        if (null != user) { return user; }
                    }
                }
            }

            return null;
        }

        public bool IsIng()
        {
            for ( int i = 0; i < lstOccupy.Count; i++ )
            {
                // Only the entry for the local club's stadium is checked; if no entry has that
                // stadium ID, the result is false.
                if ( lstOccupy[i].stadiumID == myClub.stadiumID )
                {
                    return lstOccupy[i].IsIng();
                }
            }

            return false;
        }

        //> 참가 신청을 했는지 확인 (버튼 풀기전 내 클럽 구장 결과(서브밋있으면 ture 표시 )) 모든 S버튼 풀기
        public bool IsSubmit()
        {
            if ( null == myClub ) { return false; }
            // Delegates to OccupyClub.isSubmit, which is true when the club's stadium ID is above
            // 0.
            return myClub.isSubmit;
        }
        
        //> 하나의 정보에 동기화 (OccupyManager 참조)
        public void Refresh_UserStadium()
        {
            for ( int i = 0; i < lstOccupy.Count; i++ )
            {
                // Pushes the local club's stadium into every entry so that each entry's
                // isUserOccupy can compare against it.
                lstOccupy[i].SetUserStadium( myClub.stadiumID );
            }
        }
		public void Sort_Stadium()
		{
            // Reorders lstOccupy in place; positions taken from the list before sorting are no
            // longer valid afterwards.
            lstOccupy.Sort( Utility.CompareByOccupyStadium );
		}

        public void SetSelectBuff(int type, bool value)
        {
            if (null == buff) { return; }
            buff.SelectBuff(type, value);
        }

        public int GetSelectBuffCost(E_GAME_MONEY moneyType)
        {
            if (null == buff) { return 0; }

            int goldCost = 0;
            int cashCost = 0;

            // Sums one currency column over the selected buffs. For example, if slots 0 and 2 are
            // selected with gold values 100 and 50, a GOLD request returns 150. Any other money
            // type reads the cash column. Buffs with no table entry are skipped.
            for (int i = 0; i < buff.selectBuff.Length; i++)
            {
                if (buff.selectBuff[i])
                {
                    ClubOccupyBuffData data = ClubOccupyBuffTBL.GetData((ClubOccupyBuffType)i);
                    if (null == data) { continue; }
                    if (E_GAME_MONEY.GOLD == moneyType) { goldCost += data.goldValue; }
                    else { cashCost += data.cashValue; }
                }
            }

            if( E_GAME_MONEY.GOLD == moneyType ) { return goldCost; }
            return cashCost;
        }

        public bool IsLakeMoney(E_GAME_MONEY moneyType)
        {
            int cost = GetSelectBuffCost(moneyType);
            long money = UserBase.Inst.GetMoney(moneyType);
            // True only when the balance is strictly below the cost, so a balance exactly equal to
            // the cost is enough.
            return (money < cost);
        }
    }

    
	//	//	점령전 [상대] 결과 리스트
	[System.Serializable]
    public class OccupyHistoryInfo
    {
        public OccupyHistoryInfo()
        {
            // Nothing..
        }
    }

	//	//	점령전 [상대] 결과 리스트
	[System.Serializable]
	public class OccupyHistoryInfos
	{
        /// <summary>
        /// The constructor leaves this dictionary null.
        /// </summary>
        public Dictionary<int, OccupyRateInfos> dicHistoryInfos;

        public OccupyHistoryInfos()
        {
            // Nothing..
        }
	}

	/* 공용 */
	
	[System.Serializable]
    public class OccupyRateInfo
	{
        /// <summary>
        /// A typed view over fieldID; reading and writing it casts to and from the integer.
        /// </summary>
        public ClubOccupyField fieldType    { get { return (ClubOccupyField)fieldID; } set { fieldID = (int)value; } }
        public int     fieldID;
        public int     win;
        public int     draw;
        public int     lose;
        public long    point;

        public OccupyRateInfo( int _fieldID )
        {
            fieldID = _fieldID;
            Reset();
        }

        public void Reset()
        {
            win     = 0;
            draw    = 0;
            lose    = 0;
            point   = 0;
        }

        public void CopyTo( OccupyRateInfo _info )
        {
            // Copies the fields of the argument into this object; despite the name, this instance
            // is the destination.
            fieldID = _info.fieldID;
            win     = _info.win;
            draw    = _info.draw;
            lose    = _info.lose;
            point   = _info.point;
        }

        public static int CompareByFieldID(OccupyRateInfo left, OccupyRateInfo right)
        {
            // Each comparer orders ascending by a single field and returns 1, -1 or 0, for use
            // with List.Sort.
            if (left.fieldID > right.fieldID) { return 1; }
            else if (left.fieldID < right.fieldID) { return -1; }
            return 0;
        }

        public static int CompareByWin(OccupyRateInfo left, OccupyRateInfo right)
        {
            if (left.win > right.win) { return 1; }
            else if (left.win < right.win) { return -1; }
            return 0;
        }

        public static int CompareByDraw(OccupyRateInfo left, OccupyRateInfo right)
        {
            if (left.draw > right.draw) { return 1; }
            else if (left.draw < right.draw) { return -1; }
            return 0;
        }

        public static int CompareByLose(OccupyRateInfo left, OccupyRateInfo right)
        {
            if (left.lose > right.lose) { return 1; }
            else if (left.lose < right.lose) { return -1; }
            return 0;
        }

        public static int CompareByPoint(OccupyRateInfo left, OccupyRateInfo right)
        {
            if (left.point > right.point) { return 1; }
            else if (left.point < right.point) { return -1; }
            return 0;
        }
	}

    [System.Serializable]
    public class OccupyRateInfos
    {
        public List<OccupyRateInfo> rateInfos;
        public OccupyRateInfo totalRate { get
            {
               // Built fresh on every read, with the table's field count as its ID and sums over
               // rateInfos. For example, wins of 2, 0, 1, 0 and 3 give a total of 6. Changes to
               // the returned object are not kept.
               return new OccupyRateInfo( ClubOccupyInfoTBL.Inst.fieldCount )
               {
                    win     = GetTotalWin(),
                    draw    = GetTotalDraw(),
                    lose    = GetTotalLose(),
                    point   = GetTotalPoint()
                }; 
            }
        }
        public int maxFieldCount
        {
            // Fixed at 5 and used only by the constructor to seed field IDs 1 to 5.
            get { return 5; }
        }

        public OccupyRateInfos()
        {
            rateInfos = new List<OccupyRateInfo>();
            for (int i = 0; i < maxFieldCount; i++) { rateInfos.Add( new OccupyRateInfo( i + 1 ) ); }
        }

        public void Clear()
        {
            if( null != rateInfos )
            {
                // Empties the list entirely, unlike Reset, which zeroes the counters but keeps the
                // entries.
                rateInfos.Clear();
            }
        }

        public void Reset()
        {
            if ( null != rateInfos )
            {
                foreach( OccupyRateInfo info in rateInfos )
                {
                    info.Reset();
                }
            }
        }

        public void Reset(int fieldID)
        {
            OccupyRateInfo rateInfo = Find(fieldID);
            if (null != rateInfo) { rateInfo.Reset(); }
        }

        public OccupyRateInfo Find( int fieldID )
        {
            // The ID equal to the table's field count is reserved for the synthesized total and is
            // never looked up in the list.
            if (fieldID == ClubOccupyInfoTBL.Inst.fieldCount) { return totalRate; }
            if( null != rateInfos && 0 < rateInfos.Count )
            {
                foreach ( OccupyRateInfo info in rateInfos )
                {
                    if ( info.fieldID == fieldID ) { return info; }
                }

                // A missing but valid field ID is created and stored on demand, so Find can grow
                // the list. On an empty list it returns null without creating anything.
                if ( Utility.IsValidByFieldID( fieldID ) )
                {
                    OccupyRateInfo info = new OccupyRateInfo( fieldID );
                    Add( info );
                    return info;
                }
            }

            return null;
        }

        public void Add(OccupyRateInfo info)
        {
            if ( null == rateInfos || null == info ) { return; }
            // An entry with the same fieldID is removed first, so each field has at most one
            // record, with the newest added last.
            for( int i = 0; i < rateInfos.Count; i++ )
            {
                if( rateInfos[i].fieldID == info.fieldID )
                {
                    Remove( info.fieldID );
                    break;
                }
            }

            rateInfos.Add( info );
        }

        public bool Set( OccupyRateInfo _rateInfo )
        {
            // Copies the counters into the stored record (which Find creates if needed) and
            // returns true. It returns false for field IDs the utility rejects.
            if( Utility.IsValidByFieldID( _rateInfo.fieldID ) )
            {
                OccupyRateInfo rateInfo = Find( _rateInfo.fieldID );
                if( null != rateInfo )
                {
                    rateInfo.win    = _rateInfo.win;
                    rateInfo.draw   = _rateInfo.draw;
                    rateInfo.lose   = _rateInfo.lose;
                    rateInfo.point  = _rateInfo.point;
                    return true;
                }
            }
            return false;
        }

        public void Remove( int fieldID )
        {
            OccupyRateInfo info = Find( fieldID );
            Remove( info );
        }

        public void Remove( OccupyRateInfo _rateInfo )
        {
            rateInfos.Remove( _rateInfo );
        }

        int GetTotalWin()
        {
            int total = 0;
            if( null != rateInfos )
            {
                foreach( OccupyRateInfo info in rateInfos )
                {
                    total += info.win;
                }
            }

            return total;
        }

        int GetTotalDraw()
        {
            int total = 0;
            if (null != rateInfos)
            {
                foreach (OccupyRateInfo info in rateInfos)
                {
                    total += info.draw;
                }
            }

            return total;
        }

        int GetTotalLose()
        {
            int total = 0;
            if (null != rateInfos)
            {
                foreach (OccupyRateInfo info in rateInfos)
                {
                    total += info.lose;
                }
            }

            return total;
        }

        long GetTotalPoint()
        {
            long total = 0;
            if (null != rateInfos)
            {
                foreach (OccupyRateInfo info in rateInfos)
                {
                    total += info.point;
                }
            }

            return total;
        }
        
        public void SortByField()
        {
            rateInfos.Sort(Utility.CompareByOccupyField);
        }
    }

	[System.Serializable]
    public class OccupyMatch
    {
        public OccupyMatchClub homeClub;
        public OccupyMatchClub awayClub;
        public OccupyMatchResult resultInfo;

        public OccupyMatch()
        {
            homeClub        = new OccupyMatchClub();
            awayClub        = new OccupyMatchClub();
            resultInfo      = new OccupyMatchResult();
        }

        public void Clear()
        {
            homeClub.Clear();
            awayClub.Clear();
            resultInfo.Clear();
        }

        public void Setting(OccupyMatchClub _homeClub, OccupyMatchClub _awayClub)
        {
            if (null == _homeClub || null == _awayClub) return;

            // The current home, away and result objects are cleared before the new references
            // replace them, so anything else still holding the old club objects sees them cleared.
            Clear();
            homeClub    = _homeClub;
            awayClub    = _awayClub;
        }

        public void Refresh_AwayUserInfo(int fieldIdx, int slotIdx, byte isBlind)
        {
            if( null != awayClub )
            {
                if(null == awayClub.party.users) { return; }

                // Every away user at the given field and slot is updated, not only the first one;
                // null entries are skipped.
                for (int i = 0; i < awayClub.party.users.Count; i++)
                {
                    OccupyUser user = awayClub.party.users[i];
                    if (null == user) { continue; }
                    if (user.IsFindUser(fieldIdx, slotIdx))
                    {
                        user.btBlindInfo = isBlind;
                    }
                }
            }
        }
        
        public bool IsHomeTeam()
        {
            // Reports whether the home side is the local player's club.
            return homeClub.isMyClub;
        }
    }
}
