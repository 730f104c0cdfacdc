/*
 * Keeps the client-side scouting state: the scouters shown in the lobby, the dispatched scouters
 * with the players they brought back, the scouter kind picked on screen, and the event info.
 * Adding a scouter first removes any entry of the same kind, so each list holds at most one
 * scouter per kind. The screen helpers read selectedScouterIndex and combine ManageScoutSendTBL
 * data with event bonuses. The event region only forwards calls to ScoutEventInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 선수 영입 스카우터: 로비의 파견 현황(lstLobbyScouter), 파견한 스카우터와 데려온 선수(lstScouter),
/// 지금 고른 스카우터와 옵션, 영입 이벤트. 스카우터 종류는 1 부터이고 시간 배열은 종류-1 칸을 쓴다.
/// </summary>
public class ScoutManager : Singleton<ScoutManager>
{
    public List<Scouter> lstLobbyScouter = new List<Scouter>();
    public List<Scouter> lstScouter = new List<Scouter>();

    /// <summary>
    /// 로비/영입 화면 정보를 받은 때 (남은 시간 = nExpireSecond - 지난 시간)
    /// </summary>
    public DateTime[] m_EnterLobbySceneTime = new DateTime[4];
    /// <summary>
    /// Stamped when the scout screen's info arrives and indexed like the lobby array. With four
    /// slots, only kinds 1 to 4 fit.
    /// </summary>
    public DateTime[] m_EnterSceneTime = new DateTime[4];

    public bool isLoaded_ScoutPacket;

    /// <summary>
    /// 고른 스카우터 종류 (ManageScoutSendTBL 의 키)
    /// </summary>
    public int selectedScouterIndex { get; private set; }
    public SCOUTER_OPTION_TYPE selectedOptionType { get; private set; }

    private ScoutEventInfo eventInfo = new ScoutEventInfo();

    public ScoutEventInfo GetEventInfo()
    {
        return eventInfo;
    }

    #region 로비

    public void RefreshLobbyScouterInfo(Scouter scouter)
    {
        // Removing first keeps one entry per kind. The refreshed scouter goes to the end, so the
        // list is in arrival order, not kind order.
        RemoveLobbyScouterInfo(scouter.btScoutKind);
        lstLobbyScouter.Add(scouter);
    }

    public void RemoveLobbyScouterInfo(byte kind)
    {
        lstLobbyScouter.RemoveAll(x => x.btScoutKind == kind);
    }

    /// <summary>
    /// A Comparison for List.Sort that orders scouters by ascending kind. It can restore kind order
    /// after refreshes have appended entries.
    /// </summary>
    public int CompareByScoutKind(Scouter left, Scouter right)
    {
        return left.btScoutKind.CompareTo(right.btScoutKind);
    }

    #endregion

    #region 파견

    public void AddScouterInfo(Scouter scouter)
    {
        // Replaces any dispatched scouter of the same kind, so a second result for one kind
        // overwrites the first.
        lstScouter.RemoveAll(x => x.btScoutKind == scouter.btScoutKind);
        lstScouter.Add(scouter);
    }

    public Scouter GetScouterByKind(byte kind)
    {
        // Returns null when no scouter of that kind is dispatched.
        return lstScouter.Find(x => x.btScoutKind == kind);
    }

    public void SetSelectScouter(byte kind)
    {
        // Only stores the kind. The name, icon, overall range, sale and free event below are all
        // derived from it on each call.
        selectedScouterIndex = kind;
    }

    public void ResetSelectedScouterOptionState()
    {
        selectedOptionType = SCOUTER_OPTION_TYPE.eSOT_NONE;
    }

    /// <summary>
    /// 데려온 선수를 영입했다.
    /// </summary>
    public void CompleteScoutPlayer(byte kind, byte playerIndex)
    {
        // Does nothing when either the scouter kind or the player index is unknown.
        Scouter scouter = GetScouterByKind(kind);
        if (scouter == null)
            return;

        ScouterPlayer player = scouter.lstPlayerData.Find(x => x.btPlayerIndex == playerIndex);
        if (player != null)
            player.IsScoutComplete = 1;
    }

    /// <summary>
    /// 파견이 끝났다 (영입했거나 돌려보냈다): 스카우터 자리를 비운다.
    /// </summary>
    public void SetScoutListBreak(byte kind)
    {
        // Clears the kind from both lists, so the lobby and the scout screen agree that the slot
        // is empty.
        lstScouter.RemoveAll(x => x.btScoutKind == kind);
        RemoveLobbyScouterInfo(kind);
    }

    #endregion

    #region 고른 스카우터

    public string GetSelectedScouterName()
    {
        switch ((SCOUTER_KIND_TYPE)selectedScouterIndex)
        {
            case SCOUTER_KIND_TYPE.eSCOUTER_EASY: return Manage.Utility.GetString(931001);
            case SCOUTER_KIND_TYPE.eSCOUTER_NORMAL: return Manage.Utility.GetString(931002);
            case SCOUTER_KIND_TYPE.eSCOUTER_HARD: return Manage.Utility.GetString(931003);
            case SCOUTER_KIND_TYPE.eSCOUTER_LIMITED: return Manage.Utility.GetString(931004);
        }
        // Kinds outside the four handled cases, including no selection, give an empty string.
        return string.Empty;
    }

    public string GetSelectedScoutIconName()
    {
        switch ((SCOUTER_KIND_TYPE)selectedScouterIndex)
        {
            case SCOUTER_KIND_TYPE.eSCOUTER_EASY: return "SCOUT_40-100";
            case SCOUTER_KIND_TYPE.eSCOUTER_NORMAL: return "SCOUT_50-100";
            case SCOUTER_KIND_TYPE.eSCOUTER_HARD: return "SCOUT_55-100";
            case SCOUTER_KIND_TYPE.eSCOUTER_LIMITED: return "SCOUT_80-120";
        }
        return string.Empty;
    }

    /// <summary>
    /// 데려올 선수의 오버롤 범위 ("최소-최대", 오버롤 이벤트 중이면 오른 범위)
    /// </summary>
    public string GetSelectedScouterOverall()
    {
        // Returns an empty string when the table has no row for the selected kind.
        ManageScoutSendData data = ManageScoutSendTBL.GetData(selectedScouterIndex);
        if (data == null)
            return string.Empty;

        byte kind = (byte)selectedScouterIndex;
        // Example: a table range of 40 to 100 with an overall event btPer of 5 gives "45-105".
        // Without an event, the table range is shown unchanged.
        return string.Format("{0}-{1}",
            data.nOverallMin + eventInfo.GetEventScoutOverallMinByType(kind),
            data.nOverallMax + eventInfo.GetEventScoutOverallMaxByType(kind));
    }

    public byte GetSelectedScoutDispatchSale()
    {
        return GetScoutDispatchSaleByKind((byte)selectedScouterIndex);
    }

    public ScoutFreeEvent GetSelectedScoutFreeEvent()
    {
        return eventInfo.GetFreeEvent((byte)selectedScouterIndex);
    }

    #endregion

    #region 이벤트

    public void AddScoutOptionEventInfo(SCOUTER_OPTION_TYPE type, byte salePercent)
    {
        eventInfo.SetOptionEvent(type, salePercent);
    }

    public void SetScouterEventInfo(byte kind, ScouterEvent evt)
    {
        eventInfo.SetScouterEvent(kind, evt);
    }

    public void SetScoutFreeEvent(byte kind, ScoutFreeEvent evt)
    {
        eventInfo.SetFreeEvent(kind, evt);
    }

    public byte GetScoutDispatchSaleByKind(byte kind)
    {
        return eventInfo.GetEventScoutDispatchSale(kind);
    }

    public byte GetScoutOptionEventSaleByType(SCOUTER_OPTION_TYPE type)
    {
        return eventInfo.GetOptionSale(type);
    }

    public bool IsActiveScoutOptionEvent() { return eventInfo.IsActiveOptionEvent(); }
    public bool IsActiveFreeEventByAllKind() { return eventInfo.IsActiveFreeEvent(); }
    public bool IsActiveScoutDispatchSaleByAllKind() { return eventInfo.IsActiveDispatchSale(); }

    #endregion
}
