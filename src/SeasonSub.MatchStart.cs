/*
 * Takes a season match from the start request, through roster checks, to the server start message.
 * Apply must run first, because it stores the scene that seasonMgr and sceneProtocol read through;
 * Clear drops that scene. OnCheckPlayerRecharter blocks the start, opens a re-sign dialog or goes
 * straight to OnStartMatchEx. OnStartMatchEx either hands multi-game simulation to the auto-play
 * tool or sends the pennant-race or postseason start request with an optional quick ticket.
 */
using System.Collections.Generic;

/// <summary>
/// 매치 시작을 위한 처리 클래스
/// </summary>
public class SeasonMatchStart
{
    private SeasonScene     scene               { get; set; }
    private SeasonSceneProtocol sceneProtocol   { get { return scene.sceneProtocol; } }
    private SeasonManager   seasonMgr           { get { return scene.seasonMgr; } }

    public void Apply(SeasonScene scene)
    {
        this.scene    = scene;

        seasonMgr.ApplyMatchStart();
    }

    public void Clear()
    {
        scene                               = null;
    }

    public void OnCheckPlayerRecharter()
    {
        Match.TeamInfo myTeam = seasonMgr.matchDataMgr.userTeamInfo;
        if (null == myTeam)
        {
            return;
        }

        // 계약 종료 선수 재계약 체크(리스팅 된 선수)
        TeamFactory.RefreshMyTeamPlayerStatus(myTeam);

        int recharterCout = 0;
        List<PlayerBase> playerList = null;
        // The count and the list come back separately. A non-zero count wins and only shows a
        // message, so the match does not start.
        Manage.Utility.GetRecharterPlayerList(myTeam, 5, out playerList, out recharterCout);

        if (0 < recharterCout)
        {
            MessageUI.Active(912032);
        }
        else if (0 < playerList.Count)
        {
            PlayerRecharterBoxUI ui = PlayerRecharterBoxUI.Open(playerList);
            if (null != ui)
            {
                // Confirm sends the re-sign request through the scene. Cancel goes to
                // OnStopPlayerRecharter, which may still allow a start.
                ui.onRecharterOK        = scene.OnSendPlayerRecharter;
                ui.onRecharterCancel    = OnStopPlayerRecharter;
            }
        }
        else
        {
            // 경기 시작
            OnStartMatchEx();
        }
    }

    private void OnStopPlayerRecharter()
    {
        Match.TeamInfo myTeam = seasonMgr.matchDataMgr.userTeamInfo;
        // The start is offered only when no contract-ended player is left. A null team falls
        // through to the alert.
        if (null != myTeam && !Manage.Utility.IsExistsContractEndPlayer(myTeam))
        {
            MessageBoxUI.Open(MsgType.OkCancel, OnCheckMatchStart, NotiType.Question, 911094, 911095);
        }
        else
        {
            // 등록되지 않은 선수들은 매치 시작할 수 없음
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 911096, 911097);
        }
    }

    private void OnCheckMatchStart(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            OnStartMatchEx();
        }
    }

    private void OnQuickMatchStart()
    {
        if (SeasonAutoTool.AutoPlaying(seasonMgr.autoPlayCount) == false)
        {
            UnityEngine.Debug.LogError("~~~~~~~~~~~~~~~~ AUTO MODE FAILED ~~~~~~~~~~~~~~~~");
        }
    }

    private void OnStartMatchEx()
    {
        // With simulation and more than one auto play, e.g. autoPlayCount 3, no ticket is checked
        // and no start request is sent here. Instead, the message's callback hands off to
        // SeasonAutoTool.
        if (seasonMgr.playType == Match.PlayType.Simul && 1 < seasonMgr.autoPlayCount)
        {
            MessageUI.Active(911176, 2f, true, false, OnQuickMatchStart);
            return;
        }

        Match.DataManager    dataMgr    = seasonMgr.matchDataMgr;

        // 경기시간 단축권 확인
        int itemuid = 0;
        // itemuid stays 0 unless quick play is on outside test mode. In that case the first
        // ticket's unique ID is sent, and having no ticket aborts the start.
        if (SeasonAutoTool.isTest == false && seasonMgr.playQuick == true)
        {
            List<ItemData> list = Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.QuickTicket);
            if (0 < list.Count)
            {
                itemuid = list[0].nUniqueID;
            }
            else
            {
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Question, 911066, 911068);
                return;
            }
        }
        
        if (seasonMgr.isPennantRace == true)
        {
            sceneProtocol.OnSend_R_SEASON_MATCHSTART(dataMgr.homeTeamID, dataMgr.awayTeamID, seasonMgr.playRoster
                                                                                           , seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, itemuid);
        }
        else
        {
            sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART(dataMgr.homeTeamID, dataMgr.awayTeamID, seasonMgr.playRoster
                                                                                                      , seasonMgr.playType, seasonMgr.playStyle, seasonMgr.passInning, itemuid);
        }
    }
}
