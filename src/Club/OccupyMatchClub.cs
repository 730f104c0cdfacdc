/*
 * Holds the client-side state of a club occupation match: one club's base, party and field, each
 * match result, and each user in the party with a pending swap request and reward points.
 * OccupyMatchClub groups one club's ClubBase, OccupyParty and OccupyField. It decides a new match
 * has started by checking the field's timer against the party users' play counts. OccupyUser
 * extends User with its field and slot position, byte flags exposed as bools, and nested per-user
 * objects. Clear resets those nested objects in place, and Copy pulls them from another user.
 */
using System;
using System.Collections.Generic;

namespace Club
{
    public class OccupyMatchClub
    {
        public ClubBase             clubBase;
        public OccupyParty          party;
        public OccupyField          field;
        /// <summary>
        /// Starts at zero and is zeroed again by Clear.
        /// </summary>
        public byte                 blindOpenCtn;

        public bool isMyClub
        {
            get { return IsMyClub(); }
        }

        public OccupyMatchClub()
        {
            clubBase = new ClubBase();
            party = new OccupyParty();
            field = new OccupyField();

            blindOpenCtn = 0;
        }

        /// <summary>
        /// Resets the three parts in place instead of replacing them, so references held elsewhere
        /// keep pointing at the same objects.
        /// </summary>
        public void Clear()
        {
            clubBase.Clear();
            party.Clear();
            field.Clear();

            blindOpenCtn = 0;
        }

        /// <summary>
        /// True only when the field's new-match timer has expired and at least one party user has
        /// reached the play limit; an empty party always gives false.
        /// </summary>
        public bool IsNewMatch()
        {
            bool res = false;
            
            if( field.newMatchTimer.isExpire )
            {
                for( int i = 0; i < party.users.Count; i ++ ) res |= party.users[i].isMaxGame;
            }

            return res;
        }

        /// <summary>
        /// Compares against the club held by ClubManager; if the manager has no club yet, the
        /// answer is false.
        /// </summary>
        bool IsMyClub()
        {
            if( Singleton<ClubManager>.Inst.clubBase != null )
            {
                int myClubKey = Singleton<ClubManager>.Inst.clubBase.clubKey;

                return clubBase.clubKey == myClubKey;
            }

            return false;
        }
    }

    public class OccupyMatchResult
    {
        public int      stadiumID;
        public int      fieldIdx;
        public int      rank;
        public int      rewardGold;
        public int      rewardPoint;
        public long     remainPoint;
        public long     remainPartyPoint;

        public OccupyMatchResult()
        {
            Clear();
        }

        public void Clear()
        {
            stadiumID = 0;
            fieldIdx = 0;
            rank = 0;
            rewardGold = 0;
            rewardPoint = 0;
            remainPoint = 0;
            remainPartyPoint = 0;
        }
    }

    /// <summary>
    /// Position is fieldIdx and slotIdx; the byte flags use 1 for true, and the bool properties
    /// below test for exactly 1, so a value of 2 reads as false.
    /// </summary>
    public class OccupyUser : User
    {
        public int                      stadiumID;
        public int                      fieldIdx;
        public int                      slotIdx;

        public int                      playCount;
        public int                      registSec;
        public byte                     btMatching;
        public byte                     btJoin;
        public byte                     btBlindInfo;

        public bool                     isMyUser;

        public OccupyRateInfo               point;
        public OccupyRateInfos              rateInfos;
        public OccupyPartyChange            changeInfo;
        public OccupyUserRewardPoint        rewardPoint;       

        public OccupyUser()
        {      
            stadiumID = 0;
            fieldIdx = 0;
            slotIdx = 0;
            playCount = 0;
            registSec = 0;
            btMatching = 0;
            btJoin = 0;
            btBlindInfo = 0;

            isMyUser = false;

            // fieldIdx is still 0 here, so the rate info is always built for field 0 by this
            // constructor.
            point = new OccupyRateInfo( fieldIdx );
            rewardPoint = new OccupyUserRewardPoint();
            changeInfo = new OccupyPartyChange();
            rateInfos = new OccupyRateInfos();
        }

        public OccupyUser( int fieldIdx, int slotIdx )
        {
            this.fieldIdx = fieldIdx;
            this.slotIdx = slotIdx;

            stadiumID = 0;
            playCount = 0;
            registSec = 0;
            btMatching = 0;
            btJoin = 0;
            btBlindInfo = 0;

            isMyUser = false;

            // Uses the given field index, so the rate info matches the slot being created.
            point = new OccupyRateInfo( this.fieldIdx );
            rewardPoint = new OccupyUserRewardPoint();
            changeInfo = new OccupyPartyChange();
            rateInfos = new OccupyRateInfos();
        }

        /// <summary>
        /// Read from the define table on every access, not cached.
        /// </summary>
        public int maxPlayCount{
            get { return ClubOccupyDefineTBL.GetData( ClubOccupyDefine.PlayCount ); }
        }

        public bool isJoin{
            get { return btJoin == 1 ? true : false;}
        }

        public bool isMatching{
            get { return btMatching == 1 ? true : false; }
        }

        /// <summary>
        /// Needs playCount to equal the limit exactly, e.g. limit 5 and playCount 5 gives true,
        /// while 6 gives false.
        /// </summary>
        public bool isMaxGame{
            get { return playCount == maxPlayCount ? true : false; }
        }

        public bool isBlindInfo{
            get { return btBlindInfo == 1 ? true : false; }
        }
        
        /// <summary>
        /// Nested objects are reset, not recreated, so references to them stay attached to this
        /// user.
        /// </summary>
        public void Clear()
        {
            stadiumID = 0;
            fieldIdx = 0;
            slotIdx = 0;
            playCount = 0;
            registSec = 0;
            btMatching = 0;
            btJoin = 0;
            btBlindInfo = 0;
            
             isMyUser = false;

            point.Reset();
            rewardPoint.Clear();
            changeInfo.Clear();
            rateInfos.Reset();
        }

        /// <summary>
        /// 내용 복사.
        /// </summary>
        public void Copy( OccupyUser _user )
        {
            // A null source leaves this user unchanged.
            if( _user == null ) return;

            stadiumID = _user.stadiumID;
            fieldIdx = _user.fieldIdx;
            slotIdx = _user.slotIdx;
            playCount = _user.playCount;
            registSec = _user.registSec;
            btMatching = _user.btMatching;
            btJoin = _user.btJoin;
            btBlindInfo = _user.btBlindInfo;
            
            isMyUser = _user.isMyUser;

            // These CopyTo calls assign from the argument into this instance, so each one pulls
            // _user's base fields, change request and reward points into this user.
            CopyTo( _user );
            point.CopyTo( _user.point );    
            changeInfo.CopyTo( _user.changeInfo );
            rewardPoint.CopyTo( _user.rewardPoint );
        }


        /// <summary>
        /// True when either index is negative, e.g. fieldIdx -1 with slotIdx 0 gives true.
        /// </summary>
        public bool IsContainParty()
        {
            return fieldIdx < 0 || slotIdx < 0 ? true : false;
        }

        public bool IsPlayer()
        {
            // Matches against the logged-in player's key from UserBase.
            return userKey == Singleton<UserBase>.Inst.nUserKey;
        }

        public bool IsReqChange()
        {
            return changeInfo.IsReqChange();
        }

        public bool IsMyReqChange()
        {
            // True when the logged-in player made the pending change request, whoever owns this
            // slot.
            return changeInfo.reqUserKey == Singleton<UserBase>.Inst.nUserKey;
        }

        public bool IsFindUser( int _userkey )
        {
            return userKey == _userkey ? true : false;
        }

        public bool IsFindUser( int _fieldIdx, int _slotIdx )
        {
            return fieldIdx == _fieldIdx && slotIdx == _slotIdx;
        }
    }

    /// <summary>
    /// A pending party swap request: who asked, the registered seconds, and a cancel timer.
    /// </summary>
    public class OccupyPartyChange
    {
        public int              reqUserKey;
        public int              registSec;
        public ExpireTimer      cancelTimer;

        /// <summary>
        /// The assigned value is not used: any assignment activates cancelTimer with the current
        /// registSec, so registSec must be set before it.
        /// </summary>
        public int cancelTime
        {
            set { cancelTimer.Active( registSec ); }
        }

        public OccupyPartyChange()
        {
            reqUserKey = 0;
            registSec = 0;            
            cancelTime = 0;
        }

        public void Clear()
        {
            reqUserKey = 0;
            registSec = 0;
            cancelTime = 0;
        }

        public void CopyTo( OccupyPartyChange _change )
        {
            // registSec is copied before cancelTime so the timer restarts from the copied seconds.
            reqUserKey = _change.reqUserKey;
            registSec = _change.registSec;
            cancelTime = _change.cancelTimer.seconds;
        }

        public void Set( int _reqUserKey, int _registSec )
        {
            reqUserKey = _reqUserKey;
            registSec = _registSec;
        }

        public bool IsReqChange()
        {
            // Any positive key counts as a request; 0 means none.
            return 0 < reqUserKey;
        }
    }

    /// <summary>
    /// Win, draw and lose point values for a user; CopyTo pulls them from the argument into this
    /// instance.
    /// </summary>
    public class OccupyUserRewardPoint
    {
        public int      win;
        public int      draw;
        public int      lose;

        public OccupyUserRewardPoint()
        {
            Clear();
        }

        public void Clear()
        {
            win = 0;
            draw = 0;
            lose = 0;
        }

        public void CopyTo( OccupyUserRewardPoint _point )
        {
            win = _point.win;
            draw = _point.draw;
            lose = _point.lose;
        }
    }
}
