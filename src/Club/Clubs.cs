/*
 * Holds club lists, search state and stadium occupation state. Clubs and ClubRanking wrap lists of
 * ClubBase and ClubRank with lookup and removal by clubKey, sorting and filtering. SearchInfo
 * keeps the search parameters, sends them through Net.GProtocol and moves to the next page when
 * the current results allow it. MainInfo keeps the current and previous occupation data and sets
 * isPlaying once the start timer runs out. Timer forwards to an ExpireTimer that it does not
 * create itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Club
{
    public class Clubs
    {
        private List<ClubBase> lstClubs;

        public Clubs(int capacity = 0)
        {
            lstClubs = new List<ClubBase>(capacity);
        }
        /// <summary>
        /// An index at or past length yields null instead of throwing; a negative index still
        /// throws from the list.
        /// </summary>
        public ClubBase this[int i] { get { return (i < length) ? lstClubs[i] : null; } }
        public int length { get { return (lstClubs != null) ? lstClubs.Count : 0; } }
        public bool isValid { get { return (0 < length) ? true : false; } }

        /// <summary>
        /// After Destroy the list is null; length then reads 0, but Add and Clear would throw.
        /// </summary>
        public void Destroy()
        {
            Clear();
            lstClubs = null;
        }

        public void Add(ClubBase user)
        {
            lstClubs.Add(user);
        }

        /// <summary>
        /// Linear scan that returns the first club with this key, or null.
        /// </summary>
        public ClubBase Find(int clubKey)
        {
            for (int i = 0; i < length; i++)
            {
                if (lstClubs[i].clubKey == clubKey)
                {
                    return lstClubs[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Goes through Find, so only the first club with the key is removed; a missing key does
        /// nothing.
        /// </summary>
        public void Remove(int clubKey)
        {
            ClubBase _user = Find(clubKey);
            if (_user != null)
            {
                lstClubs.Remove(_user);
            }
        }

        public void Clear()
        {
            lstClubs.Clear();
        }

        public void Sort(System.Comparison<ClubBase> comparison)
        {
            lstClubs.Sort(comparison);
        }

        /// <summary>
        /// The result comes from Manage.Utility.Filter, given the inner list and the filter.
        /// </summary>
        public List<ClubBase> Filter(Manage.Filtering<ClubBase> filtering)
        {
            return Manage.Utility.Filter<ClubBase>(lstClubs, filtering);
        }
    }

    /// <summary>
    /// Same structure and rules as Clubs, holding ClubRank entries keyed through each entry's
    /// clubBase.
    /// </summary>
    public class ClubRanking
    {
        private List<ClubRank> lstClubs;

        public ClubRanking(int capacity = 0)
        {
            lstClubs = new List<ClubRank>(capacity);
        }
        public ClubRank this[int i] { get { return (i < length) ? lstClubs[i] : null; } }
        public int length { get { return (lstClubs != null) ? lstClubs.Count : 0; } }
        public bool isValid { get { return (0 < length) ? true : false; } }

        public void Destroy()
        {
            Clear();
            lstClubs = null;
        }

        public void Add(ClubRank user)
        {
            lstClubs.Add(user);
        }

        public ClubRank Find(int clubKey)
        {
            for (int i = 0; i < length; i++)
            {
                if (lstClubs[i].clubKey == clubKey)
                {
                    return lstClubs[i];
                }
            }
            return null;
        }

        public void Remove(int clubKey)
        {
            ClubRank _user = Find(clubKey);
            if (_user != null)
            {
                lstClubs.Remove(_user);
            }
        }

        public void Clear()
        {
            lstClubs.Clear();
        }

        public void Sort(System.Comparison<ClubRank> comparison)
        {
            lstClubs.Sort(comparison);
        }

        public List<ClubRank> Filter(Manage.Filtering<ClubRank> filtering)
        {
            return Manage.Utility.Filter<ClubRank>(lstClubs, filtering);
        }
    }

    public class SearchInfo
    {
        public enum SearchState
        {
            Normal,
            JoinSend,
            Invite,
        }

        public enum FilterType
        {
            None,
            JM_Sign,
            JM_Free,
            Max,
        }

        /// <summary>
        /// The enum value is cast to a byte for the request. Default is APoint_Desc (0) and Top100
        /// is AccAPoint_Desc (2).
        /// </summary>
        public enum SortType
        {
            APoint_Desc,
            APoint_Asc,
            AccAPoint_Desc,
            AccAPoint_Asc,
            Member_Desc,
            Member_Asc,
            Overall_Desc,
            Overall_Asc,
            Max,

            Default = APoint_Desc,
            Top100 = AccAPoint_Desc,
        }

        public List<ClubSearch> lstResult;

        public SearchState searchState;
        public string clubName;
        public byte clubLevel;
        public FilterType filterType;
        public SortType sortType;
        public byte pageNO;

        public int joinSendCount;
        public int inviteCount;

        public bool isRefresh;
        public bool isLastPage;

        /// <summary>
        /// Computed on each read from filterType.
        /// </summary>
        public byte filterNo { get { return GetFilterNO(); } }
        /// <summary>
        /// A page with fewer results than this is taken as the end, and OnNextPage stops there.
        /// </summary>
        private int minCount { get { return 10; } }

        /// <summary>
        /// Drops the results and resets the parameters. After this, lstResult is null, so
        /// OnNextPage must not run until results are set.
        /// </summary>
        public void Initialize()
        {
            lstResult = null;
            Reset();
        }

        public void Destroy()
        {
            Initialize();
        }

        /// <summary>
        /// Resets the query parameters and paging flags. lstResult, joinSendCount and inviteCount
        /// keep their values.
        /// </summary>
        public void Reset()
        {
            searchState = SearchState.Normal;
            clubName = string.Empty;
            clubLevel = 0;
            filterType = FilterType.None;
            sortType = SortType.Default;
            pageNO = 0;
            isLastPage = false;
            isRefresh = false;
        }

        /// <summary>
        /// JM_Sign maps to 0, JM_Free to 1, and None or Max to 100.
        /// </summary>
        private byte GetFilterNO()
        {
            byte filterNO = 100;

            switch (filterType)
            {
                case FilterType.JM_Sign: { filterNO = 0; } break;
                case FilterType.JM_Free: { filterNO = 1; } break;
            }

            return filterNO;
        }
        /// <summary>
        /// Resets the parameters first, so the request goes out with an empty name, level 0, filter
        /// 100, sort 0 and page 0.
        /// </summary>
        public void OnDefault()
        {
            Reset();
            OnSearch();
        }
        /// <summary>
        /// Records whether this is a fresh search before sending: true by default, false for
        /// paging.
        /// </summary>
        public void OnSearch(bool bRefresh = true)
        {
            isRefresh = bRefresh;
            Net.GProtocol.OnSend_R_CLUB_SEARCH(clubName, clubLevel, filterNo, (byte)sortType, pageNO);
        }
        /// <summary>
        /// Stops when the current results hold fewer than 10 entries or the last page is flagged.
        /// Otherwise it requests pageNO + 1 with isRefresh false; for example, 10 results on page 0
        /// send a request for page 1.
        /// </summary>
        public void OnNextPage()
        {
            if (lstResult.Count < minCount)
                return;

            if (isLastPage)
                return;

            pageNO++;
            OnSearch(false);
        }
    }

    public class MainInfo
    {
        public class Occupy
        {
            public int weeklyIndex;
            public int stadiumID;
            public int fieldID;
            public long myClubPoint;
            public int myClubRank;
            public long myFieldPoint;
            public int myFieldRank;
            public ClubOccupy ownerClub;

            /// <summary>
            /// isEnter and isFieldEnter are true only for a positive stadiumID or fieldID.
            /// </summary>
            public bool isEnter { get { return (0 < stadiumID) ? true : false; } }
            public bool isFieldEnter { get { return (0 < fieldID) ? true : false; } }

            public Occupy() { }
            public void Destroy()
            {
                ownerClub = null;
            }
        }

        public class ClubOccupy
        {
            public long point;
            public int rank;
            public int winFieldCount;
            public int winStreekCount;
            public ClubBase clubBase = new ClubBase();

            public ClubOccupy() { }
            /// <summary>
            /// Only drops the club record; the numeric fields keep their values.
            /// </summary>
            public void Clear()
            {
                clubBase = null;
            }
        }

        public int totalClubCount;
        public Occupy currOccupy;
        public Occupy prevOccupy;
        public ExpireTimer startTimer;
        public ExpireTimer endTimer;
        public int regStadiumCount;
        public int regFieldCount;
        public bool isPlaying;

        public MainInfo() { }
        /// <summary>
        /// Creates fresh current and previous data and resets counters, but leaves startTimer and
        /// endTimer as they are; they must be assigned before Update runs.
        /// </summary>
        public void Initialize()
        {
            currOccupy = new Occupy();
            prevOccupy = new Occupy();
            isPlaying = false;
            regStadiumCount = 0;
            regFieldCount = 0;
        }
        /// <summary>
        /// Needs Initialize to have run first, because both Occupy objects are dereferenced.
        /// </summary>
        public void Destroy()
        {
            currOccupy.Destroy();
            currOccupy = null;
            prevOccupy.Destroy();
            prevOccupy = null;
        }
        /// <summary>
        /// Changes isPlaying only from false to true, once startTimer reaches zero; nothing here
        /// sets it back.
        /// </summary>
        public void Update()
        {
            if (!isPlaying && startTimer.totalSeconds <= 0)
            {
                isPlaying = true;
            }
        }
    }

    /// <summary>
    /// expireTimer is not created here and must be assigned before Active, Reset or remainTime are
    /// used.
    /// </summary>
    public class Timer
    {
        public ExpireTimer expireTimer;
        public Timer() { }
        public int expireTime { set { expireTimer.Active(value); } }
        public System.TimeSpan remainTime { get { return expireTimer.remainTime; } }
        public void Active(int second) { expireTime = second; }
        /// <summary>
        /// Resetting means activating the timer with 0 seconds through the same setter.
        /// </summary>
        public void Reset() { expireTime = 0; }
    }
}
