/*
 * Builds the season mission list from the mission table and attaches to each mission the players
 * who cleared it. The expected order is BuildMissionInfo, then NewMissionClear, then
 * AddMissionClear for each clear, and finally ApplyMissionInfo. BuildMissionInfo loads and sorts
 * every table row and resets the clear list. ApplyMissionInfo hands the players from the clears to
 * the matching missions and then drops the clear list. MissionInfo and MissionClear each pair a
 * table row with player data, and their Compare methods give the sort orders used here.
 */
using System.Collections.Generic;

namespace Season
{
    public class MissionInfo
    {
        public MissionInfo(SeasonMissionData data)
        {
            this.data = data;
            players = new List<PlayerBase>();
        }

        public SeasonMissionData data { get; private set; }
        public List<PlayerBase> players { get; private set; }

        /// <summary>
        /// Both ID accessors fall back to 0 when no table row is attached.
        /// </summary>
        public int uID { get { return (null == data ? 0 : data.uID); } }
        public int group { get { return (null == data ? 0 : data.group); } }

        public void AddPlayer(PlayerBase player)
        {
            if (null != player)
            {
                players.Add(player);
            }
        }

        public static int Compare(MissionInfo left, MissionInfo right)
        {
            // Sorts by group, then target, then record, then order, each ascending; data must be
            // non-null here because it is read without a check.
            SeasonMissionData lValue = left.data;
            SeasonMissionData rValue = right.data;

            // 그룹 작은게 우선 소팅
            if (lValue.group != rValue.group)
                return (lValue.group > rValue.group ? +1 : -1);

            // 조건 작은게 우선 소팅
            if (lValue.target != rValue.target)
                return (lValue.target > rValue.target ? +1 : -1);

            // 기록 작은게 우선 소팅
            if (lValue.record != rValue.record)
                return (lValue.record > rValue.record ? +1 : -1);

            // 순번 작은게 우선 소팅
            if (lValue.order != rValue.order)
                return (lValue.order > rValue.order ? +1 : -1);

            return 0;
        }
    }

    public class MissionClear
    {
        public MissionClear(SeasonMissionData data, PlayerBase player)
        {
            this.data = data;
            this.player = player;
        }

        public SeasonMissionData data { get; private set; }
        public PlayerBase player { get; private set; }

        public int uID { get { return (null == data ? 0 : data.uID); } }
        public int group { get { return (null == data ? 0 : data.group); } }

        /// <summary>
        /// Sorts by mission ID in descending order, so that clears of the same mission sit next to
        /// each other for ApplyMissionInfo.
        /// </summary>
        public static int Compare(MissionClear left, MissionClear right)
        {
            // 미션ID 높은게 우선 소팅
            if (left.uID < right.uID)
                return +1;
            if (left.uID > right.uID)
                return -1;
            return 0;
        }
    }

    public class MissionManager
    {
        public MissionManager()
        {
            lstInfo = null;
            lstClear = null;
        }

        // 정보목록
        public List<MissionInfo> lstInfo { get; private set; }

        // 클리어목록
        public List<MissionClear> lstClear { get; private set; }

        // 실행 여부
        public bool isValid { get { return (null != lstInfo ? true : false); } }


        // 비우기
        public void Clear()
        {
            lstInfo = null;
            lstClear = null;
        }

        // 정보 구성 - 클리어
        public void NewMissionClear(int capacity)
        {
            // A capacity of zero or less leaves the clear list null, and AddMissionClear then has
            // no list to add to, so a positive capacity is needed before adding.
            lstClear = (0 < capacity) ? new List<MissionClear>(capacity) : null;
        }

        // 정보 추가 - 클리어
        public bool AddMissionClear(int uID, PlayerBase player)
        {
            // An ID missing from the table is rejected with false and nothing is added; the player
            // may be null, and ApplyMissionInfo later skips such an entry.
            SeasonMissionData data = SeasonMissionTBL.GetData(uID);
            if (null == data)
            {
                return false;
            }

            lstClear.Add(new MissionClear(data, player));
            return true;
        }

        // 정보 구성 - 목록
        public bool BuildMissionInfo()
        {
            // TBL 로딩
            Dictionary<int, SeasonMissionData> dic = SeasonMissionTBL.GetDataList();

            // 정보 구성
            lstInfo = new List<MissionInfo>(UnityEngine.Mathf.Max(1, dic.Count));
            // The clear list is reset here, so NewMissionClear has to be called after this method,
            // not before it.
            lstClear = null;

            // 정보 추가
            foreach (KeyValuePair<int, SeasonMissionData> pair in dic)
            {
                lstInfo.Add(new MissionInfo(pair.Value));
            }

            // 그룹순 소팅
            if (1 < lstInfo.Count)
            {
                lstInfo.Sort(MissionInfo.Compare);
            }

            // isValid turns true even when the table is empty; the return value is what reports
            // whether any mission was loaded.
            return (0 < lstInfo.Count ? true : false);
        }

        // 정보 반영
        public bool ApplyMissionInfo()
        {
            if (false == isValid)
            {
                return false;
            }

            if (null == lstClear)
            {
                return false;
            }

            // 미션ID순 소팅
            if (1 < lstClear.Count)
            {
                lstClear.Sort(MissionClear.Compare);
            }

            // 목록 반영
            MissionInfo current = null;
            foreach (MissionClear clear in lstClear)
            {
                if (null != clear.player)
                {
                    // Because clears are sorted by ID, consecutive entries reuse the mission found
                    // for the previous one, and only a change of ID starts a new lookup; a clear
                    // whose ID has no mission is skipped.
                    if (null == current || current.uID != clear.uID)
                    {
                        current = GetMissionInfo(clear.uID);
                    }

                    if (null != current)
                    {
                        current.AddPlayer(clear.player);
                    }
                }
            }

            // The clear list is used up here, so a second apply returns false until a new list is
            // built.
            lstClear = null;
            return true;
        }

        // 미션 찾기
        public MissionInfo GetMissionInfo(int uID)
        {
            for (int i = 0; i < lstInfo.Count; i++)
            {
                if (lstInfo[i].uID == uID)
                    return lstInfo[i];
            }

            return null;
        }
    }
}
