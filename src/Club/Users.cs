/*
 * Stores club members and keeps a per-authority-level head count alongside the list. User carries
 * a member's profile. Its lastLoginTime and btFriend properties convert to and from an expiry
 * timer and a 0/1 byte. Users owns the list, and Add, Clean, Remove, AuthLevelChange and Clear
 * each update dicCount together with the list so GetAuthLevelCount stays in step. It also offers
 * lookup by key, an average overall and in-place sorts.
 */
using System;
using System.Collections.Generic;
namespace Club
{
	public class User
	{
		public int clubKey;
		public int userKey;
		public int divisionNo;
		public string userName;
		public byte teamNO;
		public byte nationNO;
		public ClubMemberLevel authLevel;
		public long accExp;
		public long weekEXP;
		public long prevWeekExp;
        public DateTime joinDate = DateTime.Now;
		public bool isLogin;
        public int rank;
		public ExpireTimer lastExpireTime = default(ExpireTimer);
		public string introduce;
		public byte overall;
		public long donateMoney;
        public bool isFriend;

		/// <summary>
		/// Reading gives the timer's seconds; writing activates the timer with that value.
		/// </summary>
		public int lastLoginTime
		{
			get
			{
				return this.lastExpireTime.seconds;
			}
			set
			{
				this.lastExpireTime.Active(value);
			}
		}
		/// <summary>
		/// Byte form of isFriend: any nonzero value sets it true.
		/// </summary>
		public byte btFriend
		{
			get
			{
				return (byte)(isFriend ? 1 : 0);
			}
			set
			{
				isFriend = 0 < value;
			}
		}
		
		/// <summary>
		/// True when this member's clubKey matches the player's own club in ClubManager; false if
		/// the player has no club.
		/// </summary>
		public bool IsMyInfo()
		{
			if( Singleton< ClubManager >.Inst.userClub != null && Singleton< ClubManager >.Inst.userClub.clubBase.clubKey == clubKey )
				return true;
			return false;
		}

        /// <summary>
        /// Assigns from the argument into this instance, the reverse of what the name suggests.
        /// </summary>
        public void CopyTo(User user)
        {
            clubKey = user.clubKey;
            userKey = user.userKey;
            userName = user.userName;
            teamNO = user.teamNO;
            nationNO = user.nationNO;
            authLevel = user.authLevel;
            accExp = user.accExp;
            weekEXP = user.weekEXP;
            prevWeekExp = user.prevWeekExp;
            joinDate = user.joinDate;
            isLogin = user.isLogin;
            rank = user.rank;
            lastLoginTime = user.lastLoginTime;
            overall = user.overall;
            donateMoney = user.donateMoney;
        }

        /// <summary>
        /// Checks elapsed time, not the calendar: joined 23 hours ago gives Days 0 and true, even
        /// if that was yesterday.
        /// </summary>
        public bool IsTodayJoin()
        {
            TimeSpan  diff = DateTime.Now - joinDate;

            return 1 > diff.Days;
        }
	}

	public class Users
	{
		private List<User> lstUsers;
		private int[] authLevelCount;
        /// <summary>
        /// Head count per authority level, sized from the authority table; members must be added
        /// through Add so it stays in step.
        /// </summary>
        private Dictionary<ClubMemberLevel, int> dicCount;

		public User this[int i]
		{
			get
			{
				// An index at or past length returns null; a negative index throws from the list.
				return (i < this.length) ? this.lstUsers[i] : null;
			}
		}

		public int length
		{
			get
			{
				return (this.lstUsers != null) ? this.lstUsers.Count : 0;
			}
		}

		public Users(int capacity = 0)
		{
			this.lstUsers = new List<User>(capacity);
            this.dicCount = new Dictionary<ClubMemberLevel, int>(Singleton<ClubAuthorityTBL>.Inst.length);
		}
		/// <summary>
		/// After this, length is 0, the indexer and Find return null and sorts return early, but
		/// Add, Clean and Clear need the list and cannot be used.
		/// </summary>
		public void Destoy()
		{
			this.Clear();
			this.lstUsers = null;
		}
		public void Add(User member)
		{
			this.lstUsers.Add(member);
            if (dicCount.ContainsKey(member.authLevel))
                dicCount[member.authLevel]++;
            else
                dicCount.Add(member.authLevel, 1);
		}
		public User Find(int userKey)
		{
			for (int i = 0; i < this.length; i++)
			{
				if (this.lstUsers[i].userKey == userKey)
					return this.lstUsers[i];
			}
			return null;
		}
		/// <summary>
		/// Keeps only members whose key is in lstUserKeys and lowers the level count for each one
		/// removed.
		/// </summary>
		public void Clean( List<int> lstUserKeys )
		{
			// Walks backward so removing entry i does not shift the entries still to be checked.
			for (int i = this.lstUsers.Count - 1; 0 <= i; i--)
			{
                bool isFind = false;

                for( int j = 0; j < lstUserKeys.Count; j ++ )
                {
                    if( lstUserKeys[j] == lstUsers[i].userKey )
                    {
                        isFind = true;

                        break;
                    }
                }

                if( !isFind )
                {
                    if (dicCount.ContainsKey(lstUsers[i].authLevel))
                        dicCount[lstUsers[i].authLevel]--;
                    lstUsers.Remove( lstUsers[i] );
                }
			}
		}

		/// <summary>
		/// Removes the first member with this key; an unknown key does nothing.
		/// </summary>
		public void Remove(int userKey)
		{
			User user = this.Find(userKey);
			if (user != null)
			{
				this.lstUsers.Remove(user);
                if (dicCount != null && dicCount.ContainsKey(user.authLevel))
                    dicCount[user.authLevel]--;
			}
		}
		
		public void Clear()
		{
			this.lstUsers.Clear();
            dicCount.Clear();
		}
		public string FindName(int userKey)
		{
			User user = this.Find(userKey);
			return (user != null) ? user.userName : string.Empty;
		}
		public int GetAuthLevelCount(ClubMemberLevel authLevel)
		{
            if (dicCount.ContainsKey(authLevel))
                return dicCount[authLevel];
            return 0;
		}

		/// <summary>
		/// Increments the new level before decrementing the old, so changing to the same level
		/// leaves its count unchanged; an unknown key returns false and touches no count.
		/// </summary>
		public bool AuthLevelChange(int userKey, ClubMemberLevel authLevel)
		{
			User user = this.Find(userKey);
			if (user == null)
			{
				return false;
			}
            if (dicCount.ContainsKey(authLevel))
                dicCount[authLevel]++;
            else
                dicCount.Add(authLevel, 1);
            if (dicCount.ContainsKey(user.authLevel))
                dicCount[user.authLevel]--;
			user.authLevel = authLevel;
			return true;
		}

		/// <summary>
		/// Integer division truncates, e.g. overalls 70 and 75 give 145 / 2 = 72; an empty list
		/// returns 0 to avoid dividing by zero.
		/// </summary>
		public int CalcAvgOveall()
		{
			int totSum = 0;
			for (int i = 0; i < this.lstUsers.Count; i++)
			{
				totSum += this.lstUsers[i].overall;
			}
			if (this.lstUsers.Count == 0)
				return 0;
			return totSum / this.lstUsers.Count;
		}
		public List<User> Filter(Manage.Filtering<User> filtering)
		{
			return Manage.Utility.Filter<User>(this.lstUsers, filtering);
		}

		/// <summary>
		/// These sorts reorder the list in place, so indexes used earlier may point at different
		/// members afterward.
		/// </summary>
		public void SortByAccPointAsc()
		{
			if (this.lstUsers == null || this.lstUsers.Count < 1)
			{
				return;
			}
			this.lstUsers.Sort((User a, User b) => Utility.CompareByAccExpAsc(a, b));
		}
		public void SortByPrevWeekPointAsc()
		{
			if (this.lstUsers == null || this.lstUsers.Count < 1)
			{
				return;
			}
			this.lstUsers.Sort((User a, User b) => Utility.CompareByPrevWeekExpAsc(a, b));
		}
		public void SortByRankAsc()
		{
			if (this.lstUsers == null || this.lstUsers.Count < 1)
			{
				return;
			}
			this.lstUsers.Sort((User a, User b) => Utility.CompareByRankAcs(a, b));
		}
	}

    public class AuthLevelCount
    {
        public ClubMemberLevel level;
        public int count;
    }
}
