/*
 * Holds club mission progress and rewards. MissionReward pairs an item id with a count and looks
 * up the item on demand. MissionDailyData and MissionWeeklyData each keep a mission id, the
 * reached progress value and a received flag. Setting fetches the mission's table row and then
 * works out a Doing, Reward or Complete state from it; RefreshState rewrites the flag and works
 * the state out again. The two mission classes differ only in their table and in where the
 * required value sits.
 */
using UnityEngine;

using MissionState = Club.IMission.State;

namespace Club
{
    public class MissionReward
    {
        public int count;
        public int uID;
        public MissionReward(int _uID, int _count)
        {
            uID = _uID;
            count = _count;
        }

        /// <summary>
        /// Looked up on every access; a uID of zero or below returns null without touching the
        /// table.
        /// </summary>
        public ItemTBLData item { get { return (0 < uID) ? ItemTBL.GetData(uID) : null; } }

        public void Setting(int _uID, int _count)
        {
            uID = _uID;
            count = _count;
        }

        /// <summary>
        /// Gives true only when uID is positive and the item table has that row.
        /// </summary>
        public bool IsVaild()
        {
            return (item == null) ? false : true;
        }
    }

    public class MissionDailyData : IMission
    {
        public int uID { get; set; }
        public MissionClubData data;
        public int condition { get; set; }
        /// <summary>
        /// Only the value 1 counts as received; any other byte, such as 2, reads as not received.
        /// </summary>
        public byte btRecv { get; set; }
        public MissionState state { get; set; }

        public bool isRecv { get { return (btRecv == 1) ? true : false; } }
        public bool isVaild { get { return (data == null) ? false : true; } }

        /// <summary>
        /// Order matters: the row must be loaded before SetState can read it. When the lookup
        /// fails, SetTBLData keeps any earlier row, so a call after uID changes to an unknown id
        /// still returns true with the old data.
        /// </summary>
        public bool Setting()
        {
            SetTBLData();

            if (isVaild)
            {
                SetState();
            }

            return isVaild;
        }
        /// <summary>
        /// The parameter hides the isRecv property; it only writes btRecv, and the state is then
        /// derived again if a row is loaded.
        /// </summary>
        public void RefreshState(bool isRecv)
        {
            btRecv = isRecv ? (byte)1 : (byte)0;

            if (isVaild)
            {
                SetState();
            }
        }

        public void SetTBLData()
        {
            var data = MissionClubDailyTBL.GetData(uID);
            if (data == null)
                return;

            this.data = data;
        }

        /// <summary>
        /// Needs data to be non-null, which is why callers check isVaild first. Example: required
        /// 5, reached 7 and btRecv 0 gives Reward; after btRecv becomes 1 it gives Complete;
        /// reached 3 gives Doing whatever the flag is.
        /// </summary>
        public void SetState()
        {
            if (data.condition <= condition && isRecv)
            {
                state = MissionState.Complete;
            }
            else if (data.condition <= condition && !isRecv)
            {
                state = MissionState.Reward;
            }
            else
            {
                state = MissionState.Doing;
            }
        }
    }

    public class MissionWeeklyData : IMission
    {
        public int uID { get; set; }
        public MissionClubWeeklyData data;
        public int condition { get; set; }
        public byte btRecv { get; set; }
        public MissionState state { get; set; }

        public bool isRecv { get { return (btRecv == 1) ? true : false; } }
        public bool isVaild { get { return (data == null) ? false : true; } }

        public bool Setting()
        {
            SetTBLData();

            if (isVaild)
            {
                SetState();
            }

            return isVaild;
        }
        public void RefreshState(bool isRecv)
        {
            btRecv = isRecv ? (byte)1 : (byte)0;

            if (isVaild)
            {
                SetState();
            }
        }

        public void SetTBLData()
        {
            var data = MissionClubWeeklyTBL.GetData(uID);
            if (data == null)
                return;

            this.data = data;
        }

        /// <summary>
        /// Same rules as the daily version, but the required value is read from data.defaultData.
        /// </summary>
        public void SetState()
        {
            if (data.defaultData.condition <= condition && isRecv)
            {
                state = MissionState.Complete;
            }
            else if (data.defaultData.condition <= condition && !isRecv)
            {
                state = MissionState.Reward;
            }
            else
            {
                state = MissionState.Doing;
            }
        }
    }
}
