/*
 * Holds a club's community data and turns stored numbers into display text. Community bundles a
 * notice Board, a chatting Board, a NewsFeeds list and one main Feed, and clears them together. A
 * Board keeps Lines that carry an index, text, writer and registration time, and sorts them by
 * time or by index. NewsFeeds keeps Feed entries whose type and two integer values are turned into
 * localized text through string table IDs. Some feed types also look up the club buff, item and
 * daily gift tables to fill in names and counts.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Club
{
    public class Community
    {
        #region Property
        public Board notice { get; private set; }
        public Board chatting { get; private set; }
        public NewsFeeds newsfeed { get; private set; }
        public NewsFeeds.Feed mainfeed { get; set; }
        #endregion

        /// <summary>
        /// Creating all four members here lets callers use them at once; mainfeed starts as an
        /// empty Feed of type Max.
        /// </summary>
        public Community()
        {
            notice = new Board();
            chatting = new Board();
            newsfeed = new NewsFeeds();
            mainfeed = new NewsFeeds.Feed();
        }

        /// <summary>
        /// The three collections are emptied in place and keep their objects, but mainfeed becomes
        /// null, so any reader of mainfeed after Clear must handle null until a new Feed is
        /// assigned.
        /// </summary>
        public void Clear()
        {
            notice.Clear();
            chatting.Clear();
            newsfeed.Clear();
            mainfeed = null;
        }
    }

    public class Board
    {
        /// <summary>
        /// One board entry; an idx of -1 marks a line built without a number.
        /// </summary>
        public class Line
        {
            public int idx;
            public string desc;
            public string writer;
            public System.DateTime regDate;

            public Line()
            {
                idx = -1;
                desc = null;
                writer = null;
                regDate = System.DateTime.Now;
            }

            public Line(string _text, string _writer)
            {
                idx = -1;
                desc = _text;
                writer = _writer;
                regDate = System.DateTime.Now;
            }

            /// <summary>
            /// Instead of the current clock, regDate is taken from Utility.GetLocalTime with the
            /// given seconds; the four-argument constructor does the same and also sets idx.
            /// </summary>
            public Line(string _text, string _writer, int _spanSec)
            {
                idx = -1;
                desc = _text;
                writer = _writer;
                regDate = Utility.GetLocalTime(_spanSec);
            }

            public Line(int _no, string _text, string _writer, int _spanSec)
            {
                idx = _no;
                desc = _text;
                writer = _writer;
                regDate = Utility.GetLocalTime(_spanSec);
            }

            public void RefreshTime()
            {
                
            }

            public bool IsNow()
            {
                return false;
            }

            public string GetChattingDate()
            {
                // Passes month, day, hour and minute, in that order, as the arguments of string
                // table entry 970110.
                return Manage.Utility.GetStringFormat(970110, regDate.Month, regDate.Day, regDate.Hour, regDate.Minute);
            }
        }

        public List<Line> lstDesc = new List<Line>();
        public Board() { }
        /// <summary>
        /// There is no range check of its own; an index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException from the list.
        /// </summary>
        public Line this[int i] { get { return lstDesc[i]; } }
        public int Count { get { return (lstDesc != null) ? lstDesc.Count : 0; } }
        public bool isValid { get { return (0 < Count) ? true : false; } }

        public void Add(Line line)
        {
            lstDesc.Add(line);
        }
        /// <summary>
        /// Every line whose idx equals uID is deleted, not just the first. Lines built without a
        /// number all share -1, so Remove(-1) drops all of them at once.
        /// </summary>
        public void Remove(int uID)
        {
            if (lstDesc == null) return;
            lstDesc.RemoveAll(l => l.idx == uID);
        }
        public void Clear() { lstDesc.Clear(); }

        public void RemoveFirst()
        {
            if (lstDesc == null) return;
            lstDesc.RemoveAt(lstDesc.Count - 1);
        }

        /// <summary>
        /// Uses CompareByTime, so the newest line ends up at index 0.
        /// </summary>
        public void SortByTime()
        {
            lstDesc.Sort(CompareByTime);
        }

        /// <summary>
        /// Sorts in descending idx order, e.g. lines numbered 3, 1, 2 become 3, 2, 1.
        /// </summary>
        public void SortByIndex()
        {
            lstDesc.Sort((Line lhs, Line rhs) =>
            {
                if (lhs.idx > rhs.idx) return -1;
                if (lhs.idx < rhs.idx) return 1;
                return 0;
            });
        }

        /// <summary>
        /// Returns -1 when left is later, which puts later lines before earlier ones. Equal times
        /// give 0, and List.Sort is not stable, so lines with the same time may swap places.
        /// </summary>
        private int CompareByTime(Line left, Line right)
        {
            if (left.regDate > right.regDate) return -1;
            if (left.regDate < right.regDate) return 1;
            return 0;
        }

        /// <summary>
        /// This is the ascending counterpart of SortByIndex: lines numbered 3, 1, 2 become 1, 2, 3.
        /// </summary>
        public void SortNotice()
        {
            lstDesc.Sort(CompareByNoticeNO);
        }

        private int CompareByNoticeNO(Line left, Line right)
        {
            if (left.idx < right.idx) return -1;
            else if (left.idx > right.idx) return 1;
            return 0;
        }
    }

    public class NewsFeeds
    {
        /// <summary>
        /// Max is the type a default Feed gets; it falls to the default branch of the text methods
        /// and yields an empty string.
        /// </summary>
        public enum FeedType
        {
            ClubLevelUp,
            BuffGet,
            BuffChange,
            Donate,
            Member,
            Mission,
            Attendance,
            PlayerEnchant,
            PlayerGet,
            NewNotice,
            MemberLevel,

            Max
        }

        /// <summary>
        /// The meaning of value_1 and value_2 depends on feedType. For example, it is a buff id for
        /// BuffChange, an amount for Donate, an event code for Member and a gift key for
        /// Attendance.
        /// </summary>
        public class Feed
        {
            public int idx;
            public FeedType feedType;
            public string who;
            public int value_1;
            public int value_2;
            public System.DateTime regDate;

            private UIColor boldColor = new UIColor(32, 38, 64);
            private UIColor normalColor = new UIColor(130, 135, 153);

            /// <summary>
            /// A default Feed has type Max, so GetString and GetColorString both return
            /// string.Empty for it.
            /// </summary>
            public Feed()
            {
                idx = 0;
                feedType = FeedType.Max;
                who = string.Empty;
                value_1 = 0;
                value_2 = 0;
                regDate = System.DateTime.Now;
            }

            public Feed(int idx, FeedType _type, string _who, int _val1, int _val2, int _spanSec)
            {
                this.idx = idx;
                feedType = _type;
                who = _who;
                value_1 = _val1;
                value_2 = _val2;
                regDate = Utility.GetLocalTime(_spanSec);
            }

            /// <summary>
            /// Each part is padded to two digits, so 5 March at 9:07 gives "[03/05 09:07]".
            /// </summary>
            public string GetDateString()
            {
                return string.Format("[{0:d2}/{1:d2} {2:d2}:{3:d2}]", regDate.Month, regDate.Day, regDate.Hour, regDate.Minute);
            }

            /// <summary>
            /// Builds the text for each feed type. Types without text (BuffGet, Mission,
            /// PlayerEnchant, PlayerGet) return null, as do failed Attendance lookups and unknown
            /// Member codes. Max returns string.Empty, so callers see two different kinds of
            /// "nothing".
            /// </summary>
            public string GetString()
            {
                switch (feedType)
                {
                    case FeedType.ClubLevelUp:  return (Manage.Utility.GetStringFormat(971011, value_1));
                    case FeedType.BuffGet:      return null;
                    // value_1 is a ClubBuffTBL id, and the buff name comes from the item table
                    // through its itemUID. If either lookup fails, the text is still built with a
                    // null name rather than returning null.
                    case FeedType.BuffChange:
                        string buffName = null;
                        var data = ClubBuffTBL.GetData(value_1);

                        if (data != null)
                        {
                            var itemData = ItemTBL.GetData(data.itemUID);

                            if (itemData != null)
                            {
                                buffName = itemData.GetItemName();
                            }
                        }
                        return (Manage.Utility.GetStringFormat(971013, buffName));
                    // Joins an amount part and a count part. For example, value_1 25000 and
                    // value_2 3 give the 970220 text with "2", a space, the 900083 text, ", ", the
                    // 900084 text, a space, and the 970221 text with 3.
                    case FeedType.Donate:
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();

                        if (0 < value_1)
                        {
                            // Integer division drops the remainder: 25000 gives 2, and 9999 gives
                            // 0, yet the part is still written because value_1 is above zero.
                            var res = value_1 / 10000;
                            sb.Append(Manage.Utility.GetStringFormat(970220, res.ToString())).Append(" ").Append(Manage.Utility.GetString(900083));

                            // The comma separator is added only when both parts will appear.
                            if(0 < value_2)
                            {
                                sb.Append(", ");
                            }
                        }

                        if (0 < value_2)
                        {
                            sb.Append(Manage.Utility.GetString(900084)).Append(" ");
                            sb.Append(Manage.Utility.GetStringFormat(970221, value_2));
                        }

                        // When both values are zero or below, the builder stays empty and the
                        // empty string is still formatted together with who.
                        return (Manage.Utility.GetStringFormat(971014, who, sb.ToString()));
                    case FeedType.Member:
                        // value_1 is the member event code; 0 and 1 share string 971015, and any
                        // code outside 0 to 3 returns null.
                        switch (value_1)
                        {
                            case 0:
                            case 1: return (Manage.Utility.GetStringFormat(971015, who));
                            case 2: return (Manage.Utility.GetStringFormat(971024, who));
                            case 3: return (Manage.Utility.GetStringFormat(971025, who));
                            default: return null;
                        }
                    case FeedType.Mission:
                        return null;
                    case FeedType.Attendance:
                        // value_1 is both the gift table key and the first format argument; a
                        // missing gift row or reward item returns null.
                        ClubAddDailyGiftData giftData = ClubAddDailyGiftTBL.GetGiftData(value_1);
                        if (giftData == null) { return null; }

                        ItemTBLData itemData1 = ItemTBL.GetData(giftData.rewardItem);
                        if (itemData1 == null) { return null; }

                        return (Manage.Utility.GetStringFormat(971017, value_1, itemData1.GetItemName(), giftData.rewardItemCount));
                    case FeedType.PlayerEnchant:return null;
                    case FeedType.PlayerGet:    return null;
                    case FeedType.NewNotice: return (Manage.Utility.GetString(971020)); 
                    // Only value_2 is read here, cast to ClubMemberLevel for the rank name.
                    case FeedType.MemberLevel: return (Manage.Utility.GetStringFormat(971026, who, Utility.GetAuthName((ClubMemberLevel)value_2)));
                    default: return string.Empty;
                }
            }

            /// <summary>
            /// Mirrors GetString branch for branch, with its own string table IDs and the same null
            /// and empty results. A change to the feed types or their branching normally has to be
            /// made in both methods.
            /// </summary>
            public string GetColorString()
            {
                switch (feedType)
                {
                    case FeedType.ClubLevelUp: return (Manage.Utility.GetStringFormat(971001, value_1));
                    case FeedType.BuffGet: return null;
                    case FeedType.BuffChange:
                        {
                            string buffName = null;
                            var data = ClubBuffTBL.GetData(value_1);

                            if (data != null)
                            {
                                var itemData = ItemTBL.GetData(data.itemUID);

                                if (itemData != null)
                                {
                                    buffName = itemData.GetItemName();
                                }
                            }
                            return (Manage.Utility.GetStringFormat(971002, buffName));
                        }
                    case FeedType.Donate:

                        System.Text.StringBuilder sb = new System.Text.StringBuilder();

                        if (0 < value_1)
                        {
                            var res = value_1 / 10000;
                            sb.Append(Manage.Utility.GetStringFormat(970220, res.ToString())).Append(" ").Append(Manage.Utility.GetString(900083));

                            if (0 < value_2)
                            {
                                sb.Append(", ");
                            }
                        }

                        if (0 < value_2)
                        {
                            sb.Append(Manage.Utility.GetString(900084)).Append(" ");
                            sb.Append(Manage.Utility.GetStringFormat(970221, value_2));
                        }
                        return (Manage.Utility.GetStringFormat(971003, who, sb.ToString()));
                    case FeedType.Member:
                        switch (value_1)
                        {
                            case 0:
                            case 1: return (Manage.Utility.GetStringFormat(971004, who));
                            case 2: return (Manage.Utility.GetStringFormat(971022, who));
                            case 3: return (Manage.Utility.GetStringFormat(971023, who));
                            default: return null;
                        }
                    case FeedType.Mission:
                        return null;
                    case FeedType.Attendance:
                        ClubAddDailyGiftData giftData = ClubAddDailyGiftTBL.GetGiftData(value_1);
                        if (giftData == null) { return null; }

                        ItemTBLData itemData1 = ItemTBL.GetData(giftData.rewardItem);
                        if (itemData1 == null) { return null; }

                        return (Manage.Utility.GetStringFormat(971006, value_1, itemData1.GetItemName(), giftData.rewardItemCount));
                    case FeedType.PlayerEnchant:return null;
                    case FeedType.PlayerGet:    return null;
                    // Unlike GetString, this case goes through GetStringFormat with no arguments.
                    case FeedType.NewNotice:    return (Manage.Utility.GetStringFormat(971009)); 
                    case FeedType.MemberLevel: return (Manage.Utility.GetStringFormat(971027, who, Utility.GetAuthName((ClubMemberLevel)value_2)));
                    default: return string.Empty;
                }
            }
        }

        public List<Feed> lstFeed = new List<Feed>();
        public int pageNo;

        public NewsFeeds() { }
        public Feed this[int i] { get { return lstFeed[i]; } }
        public int Count { get { return (lstFeed != null) ? lstFeed.Count : 0; } }
        public bool isValid { get { return (0 < Count) ? true : false; } }

        #region Common
        public void Add(Feed feed) { lstFeed.Add(feed); }
        public void Clear() { lstFeed.Clear(); }

        /// <summary>
        /// Removes items from the front, one per iteration. Zero or a negative count removes
        /// nothing; asking for more than Count throws ArgumentOutOfRangeException once the list
        /// runs out. Which feeds go depends on the last sort: after SortByTime the front holds the
        /// newest.
        /// </summary>
        public void Clean(int cleanCount = 1)
        {
            for (int i = 0; i < cleanCount; i++)
            {
                lstFeed.RemoveAt(0);
            }
        }
        #endregion

        #region Sorting
        /// <summary>
        /// Newest feed first, through CompareByTime.
        /// </summary>
        public void SortByTime() { lstFeed.Sort(CompareByTime); }

        /// <summary>
        /// Descending idx, the same order as Board.SortByIndex.
        /// </summary>
        public void SortByIndex() { lstFeed.Sort((Feed lhs, Feed rhs) => {
                if (lhs.idx > rhs.idx) return -1;
                if (lhs.idx < rhs.idx) return 1;
                return 0;
            });
        }

        /// <summary>
        /// Public so callers can sort their own Feed lists the same way: a later regDate sorts
        /// first.
        /// </summary>
        public int CompareByTime(Feed left, Feed right)
        {
            if (left.regDate > right.regDate) return -1;
            if (left.regDate < right.regDate) return 1;
            return 0;
        }
#endregion
    }
}
