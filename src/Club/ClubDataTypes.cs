/*
 * Holds a club's display and standing data on the client. Emblem keeps four byte IDs that Utility
 * packs into one int key and unpacks from it, so reading or assigning emblemKey converts between
 * the two forms. ClubBase owns one Emblem and forwards its own emblemKey to it. It keeps club
 * points in a GameMoney.Point, which is created lazily whenever it is missing. Clear empties the
 * club in place, Destroy also drops the emblem, and SetDefault fills a new club's starting values
 * from the default roster and the club define table.
 */
using System;
using UnityEngine;

namespace Club
{
    public class Emblem
    {
        public byte iconID = 0;
        public byte designID = 0;
        public byte designColorID = 0;
        public byte skinID = 0;
        public int winCount = 0;
        public int stadiumID = 0;

        /// <summary>
        /// Computed on every read from the four IDs. Assigning overwrites all four IDs from the
        /// packed key and leaves winCount and stadiumID untouched.
        /// </summary>
        public int emblemKey
        {
            get { return this.MakeEmblemKey(); }
            set { this.MakeEmblemIDs(value); }
        }
        /// <summary>
        /// Any positive stadiumID counts; zero or a negative value means none.
        /// </summary>
        public bool isStadium { get { return 0 < stadiumID ? true : false; } }

        public int MakeEmblemKey()
        { 
            return Utility.MakeEmblemKey(this.iconID, this.designID, this.designColorID, this.skinID);
        }

        public void MakeEmblemIDs(int key)
        { 
            Utility.MakeEmblemIDs(key, out this.iconID, out this.designID, out this.designColorID, out this.skinID);
        }

        /// <summary>
        /// Zeroes the icon, design and design colour IDs.
        /// </summary>
        public void Reset()
        {
            iconID = 0;
            designColorID = 0;
            designID = 0;
        }
    }


    public class ClubBase
    {
        
        // 클럽 키
        public int clubKey;

        // 엠블럼 키
        public int emblemKey
        {
            // Once Destroy has set emblem to null, reads give 0 and writes are ignored.
            get { return (null != emblem) ? emblem.emblemKey : 0; }
            set { if (null != emblem) emblem.emblemKey = value; }
        }

        // 엠블럼
        public Emblem emblem = new Emblem();

        // 클럽명
        public string clubName;

        // 클럽 소개
        public string description;

        // 클럽에 가입할 수 있는 조건
        public JoinType joinType;

        // 클럽에 출입할 수 있는 권한
        public AccessType accessType;

        // 클럽 레벨
        public byte level;

        // 클럽 전체  평점
        public int overall;

        // 현재 맴버 수
        public uint curMemberCnt;

        // 최대 맴버 수
        public uint maxMemberCnt;

        // 클럽 포인트
        private GameMoney.Point clubMoney;
        // 클럽 포인트
        public long clubPoint 
        {
            get { return this.GetClubPoint(); }
            set { this.SetClubPoint(value); }
        }

        // 클럽 액션 포인트
        public long actionPoint;

        // 클럽 경험치
        public long clubExp;

        // 클럽이 속한 국가
        public byte nationNO;

        // 클럽 전체 순위
        public int ranking;

        public int division;

        // 클럽 생성 일시
        public System.DateTime createTime = DateTime.Now;

        /// <summary>
        /// A club key of zero or less means no club is joined.
        /// </summary>
        public bool isJoin { get { return 0 < this.clubKey ? true : false; } }

        public ClubBase()
        {
            this.clubMoney  = new GameMoney.Point();
        }
        
        public void Clear()
        {
            clubKey = 0;
            clubName = null;
            description = null;
            // The point holder is dropped here; GetClubPoint and SetClubPoint recreate an empty
            // one on next use.
            clubMoney = null;
            level = 0;
            curMemberCnt = 0;
            maxMemberCnt = 0;
            actionPoint = 0;
            division = 0;

            // Max serves as the cleared value of both enums.
            joinType = JoinType.Max;
            accessType = AccessType.Max;
            emblem.Reset();
        }
            
        public void Destroy()
        {
            Clear();
            emblem = null;
        }

        public void SetDefault()
        {
            level = 1;
            overall = Manage.Utility.GetLineupTotalOverall(Roster.defRosterNo);
            maxMemberCnt = (uint)ClubDefineTBL.GetData(ClubDefine.Min_Members);
            // A new club starts with one member.
            curMemberCnt = 1;
            createTime = System.DateTime.Now;
        }

        public ClubBase Clone()
        {
            // Field initialisers run before this object initialiser, so the clone already has its
            // own Emblem when emblemKey is assigned. The emblem is rebuilt from the packed key
            // rather than shared, and clubPoint goes through SetClubPoint into the clone's own
            // Point.
            ClubBase clone = new ClubBase {
                clubKey     = clubKey,
                clubName    = clubName,
                description = description,
                
                joinType    = joinType,
                accessType  = accessType,
                level       = level,
                overall     = overall,
                curMemberCnt    = curMemberCnt,
                maxMemberCnt    = maxMemberCnt,
                actionPoint     = actionPoint,
                clubExp         = clubExp,
                createTime      = createTime,
                nationNO        = nationNO,
                ranking         = ranking,
                clubPoint       = clubPoint,
                emblemKey       = emblemKey
            };

            return clone;
        }

        public void SetExp(long clubExp) {this.clubExp = clubExp;}
        
        public void SetClubPoint(long clubPoint)
        {
            // Recreated here because Clear sets it to null.
            if (null == this.clubMoney) this.clubMoney = new GameMoney.Point();
            // The previous value is recorded before the new value is written.
            this.clubMoney.SetPreviousValue();
            this.clubMoney.SetValue(clubPoint);
        }

        /// <summary>
        /// Reads through the getter and writes the sum back, e.g. 100 points plus 25 stores 125; a
        /// negative argument lowers the total.
        /// </summary>
        public void AddClubPoint(long clubPoint) {this.SetClubPoint(this.clubPoint + clubPoint);}

        public long GetClubPoint() 
        {
            if (null == this.clubMoney) this.clubMoney = new GameMoney.Point();
            return this.clubMoney.current;
        }
    }
}
