/*
 * Handles the client side of season-mode networking: sending each season request and acting on the
 * server's reply. Initialize stores the SeasonScene and registers OnRecvMessage as the network
 * receive callback. From then on, every incoming packet is dispatched by PROTOCOL_TYPE to a
 * matching OnRecv handler, and any type this class does not handle is passed to GlobalProtocol.
 * Each OnSend method only forwards to Net.GProtocol; the reply arrives later through
 * OnRecvMessage. Handlers parse the reply through GProtocol (or DataGlobalProtocol for recharter),
 * then switch sub-scene state, refresh UI, refresh user data through InitPrevExchange, or chain
 * the next request. Destroy clears the scene and hands reception back to GlobalProtocol.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using Match;
using App;
using Manage;
using Season;

using  Net;

public class SeasonSceneProtocol : IProtocol
{
    /// <summary>
    /// Assigned only by Initialize and cleared by Destroy. Every handler reaches the sub-scene
    /// manager, UI and scene callbacks through it, so handlers depend on Initialize having
    /// succeeded.
    /// </summary>
    SeasonScene scene { get; set; }

    /// <summary>
    /// Read through scene on every access rather than cached, so these two properties throw if
    /// scene is null.
    /// </summary>
    SeasonSceneUI sceneUI { get { return scene.sceneUI; } }
    SeasonSceneManager sceneMgr { get { return scene.sceneMgr; } }
    /// <summary>
    /// The singleton accessors below are resolved on each use; this class keeps no copies of the
    /// managers.
    /// </summary>
    DataGlobalProtocol globalProtocol { get { return Singleton<DataGlobalProtocol>.Inst; } }
    NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

    SeasonManager seasonMgr { get { return Singleton<SeasonManager>.Inst; } }
    /// <summary>
    /// Both match properties go through seasonMgr.matchDataMgr, so they follow whatever match data
    /// the season manager currently holds.
    /// </summary>
    Match.DataManager matchMgr { get { return seasonMgr.matchDataMgr; } }
    Match.GameResult gameResult { get { return seasonMgr.matchDataMgr.gameResult; } }

    HRDerbyManager hrDerbyMgr { get { return seasonMgr.hrDerbyMgr; } }

    ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }
    UserBase userBase { get { return Singleton<UserBase>.Inst; } }

    static NetworkCallBack.OnRecvMessage hc;

    //========================================================================
    // IProtocol
    //========================================================================
    public bool Initialize(IScene obj)
    {
        // The as-cast gives null for a null argument or any scene that is not a SeasonScene; the
        // check below then rejects it.
        this.scene = obj as SeasonScene;
        if (null == scene)
        {
            Debug.LogError("[PROTOCOL] season scene object failed!");
            return false;
        }

        // The callback is registered only after a valid scene has been stored, so no handler here
        // can run before scene is set.
        netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(OnRecvMessage));

        return true;
    }

    /// <summary>
    /// Each case sends its reply type to one handler. Reply handlers parse the packet and take the
    /// next step in the season flow.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE.A_SEASON_INFO:                OnRecv_A_SEASON_INFO(reader);break;
            case PROTOCOL_TYPE.A_SEASON_LIST:                OnRecv_A_SEASON_LIST(reader);break;
            case PROTOCOL_TYPE.A_SEASON_START:               OnRecv_A_SEASON_START(reader);break;
            case PROTOCOL_TYPE.A_SEASON_ROUND:               OnRecv_A_SEASON_ROUND(reader);break;
            case PROTOCOL_TYPE.A_SEASON_RECORD_I:            OnRecv_A_SEASON_RECORD_I(reader);break;
            case PROTOCOL_TYPE.A_SEASON_RECORD_AI:           OnRecv_A_SEASON_RECORD_AI(reader);break;
            case PROTOCOL_TYPE.A_SEASON_CONDITION:           OnRecv_A_SEASON_CONDITION(reader);break;
            case PROTOCOL_TYPE.A_SEASON_STAMINA:             OnRecv_A_SEASON_STAMINA(reader);break;

            case PROTOCOL_TYPE.A_SEASON_MATCHSTART:          OnRecv_A_SEASON_MATCHSTART(reader);break;
            case PROTOCOL_TYPE.A_SEASON_ONGAME_LOAD:         OnRecv_A_SEASON_ONGAME_LOAD(reader);break;
            case PROTOCOL_TYPE.A_SEASON_MATCHEND:            OnRecv_A_SEASON_MATCHEND(reader);break;
            case PROTOCOL_TYPE.A_SEASON_BREAKTIME:           OnRecv_A_SEASON_BREAKTIME(reader);break;
            case PROTOCOL_TYPE.A_SEASON_REWARD:              OnRecv_A_SEASON_REWARD(reader);break;

            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_INFO:     OnRecv_A_SEASON_POSTSEASON_INFO(reader);break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_SIMULATION: OnRecv_A_SEASON_POSTSEASON_SIMULATION(reader); break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHSTART:OnRecv_A_SEASON_POSTSEASON_MATCHSTART(reader);break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_MATCHEND: OnRecv_A_SEASON_POSTSEASON_MATCHEND(reader); break;
            case PROTOCOL_TYPE.A_SEASON_POSTSEASON_REWARD:   OnRecv_A_SEASON_POSTSEASON_REWARD(reader); break;

            case PROTOCOL_TYPE.A_SEASON_END:                 OnRecv_A_SEASON_END(reader);break;
            case PROTOCOL_TYPE.A_SEASON_EXIT:                OnRecv_A_SEASON_EXIT(reader); break;

            case PROTOCOL_TYPE.A_SEASON_HRDERBY_INFO:        OnRecv_A_SEASON_HRDERBY_INFO(reader); break;
            case PROTOCOL_TYPE.A_SEASON_HRDERBY_START:       OnRecv_A_SEASON_HRDERBY_START(reader);break;
            case PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHSTART:  OnRecv_A_SEASON_HRDERBY_MATCHSTART(reader);break;
            case PROTOCOL_TYPE.A_SEASON_HRDERBY_LOAD:        OnRecv_A_SEASON_HRDERBY_LOAD(reader);break;
            case PROTOCOL_TYPE.A_SEASON_HRDERBY_MATCHEND:    OnRecv_A_SEASON_HRDERBY_MATCHEND(reader); break;
            case PROTOCOL_TYPE.A_SEASON_HRDERBY_END:         OnRecv_A_SEASON_HRDERBY_END(reader); break;

            case PROTOCOL_TYPE.A_SEASON_ALLSTAR_START:       OnRecv_A_SEASON_ALLSTAR_START(reader); break;
            case PROTOCOL_TYPE.A_SEASON_ALLSTAR_END:         OnRecv_A_SEASON_ALLSTAR_END(reader); break;

            case PROTOCOL_TYPE.A_SEASON_MISSION_LIST:        OnRecv_A_SEASON_MISSION_LIST(reader); break;

            case PROTOCOL_TYPE.A_TEAMCARD_RECHARTER:         OnRecv_A_TEAMCARD_RECHARTER(reader); break;
            // Any packet type not listed above still goes to the global handler, so common
            // messages keep being processed while this scene is active.
            default: GlobalProtocol.OnRecvMessage(pType, reader); break;
        }
    }

    public void Destroy()
    {
        scene = null;
        // The receive callback is pointed back at the global handler, so later packets no longer
        // reach this object.
        netMgr.CallBackRecv(new NetworkCallBack.OnRecvMessage(GlobalProtocol.OnRecvMessage));
    }

    //========================================================================
    // Mode
    //========================================================================
    public void OnSend_R_SEASON_INFO()
    {
        // Like every OnSend method here, this only forwards to Net.GProtocol; the reply comes back
        // asynchronously through OnRecvMessage.
        Net.GProtocol.OnSend_R_SEASON_INFO();
    }
    void OnRecv_A_SEASON_INFO(PacketRead reader)
    {
        // The parsed Result carries two codes: server picks success or failure, and client picks
        // the next step.
        Result result = Net.GProtocol.OnRecv_A_SEASON_INFO(reader);

        switch (result.server)
        {
            // Both SUCCESS and server code 1 fall through to the client switch. Other server codes
            // are ignored without a log.
            case (int) ERR_CODE.SUCCESS:
            case 1:
                switch (result.client)
                {
                    // Client 0 loads the season directly. Client 1001 requests the season list,
                    // whose reply opens SeasonCreate. Client 1002 requests season end. Any other
                    // client value does nothing.
                    case 0: sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true); break;
                    case 1001: OnSend_R_SEASON_LIST(); break;
                    case 1002: OnSend_R_SEASON_END(); break;
                }
                break;
        }
    }
    public void OnSend_R_SEASON_LIST()
    {
        Net.GProtocol.OnSend_R_SEASON_LIST();
    }
    void OnRecv_A_SEASON_LIST(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_LIST(reader);

        // The list reply moves to the creation sub-scene only when isOK; otherwise it logs the
        // whole Result.
        if (result.isOK)
            sceneMgr.ChangeState(SeasonSubScene.Type.SeasonCreate, true);
        else
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_LIST error({0})", result.ToString());
    }
    public void OnSend_R_SEASON_START(SeasonSetInfo setInfo)
    {
        Net.GProtocol.OnSend_R_SEASON_START(setInfo);
    }
    void OnRecv_A_SEASON_START(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_START(reader);

        // On success the main sub-scene is entered first, and then the user data is refreshed.
        if (result.server == 0)
        {
            sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);
            userBase.InitPrevExchange();
        }
    }
    public void OnSend_R_SEASON_ROUND()
    {
        Net.GProtocol.OnSend_R_SEASON_ROUND();
    }
    void OnRecv_A_SEASON_ROUND(PacketRead reader)
    {
        bool isPostseasonRoundChange = false;

        // The parser reports through the out flag whether the postseason round changed.
        Result result = Net.GProtocol.OnRecv_A_SEASON_ROUND(reader, out isPostseasonRoundChange);

        if ((int) result.server == 0)
        {
            // The schedule is refreshed only when the current sub-scene object is a
            // SeasonMainScene and the round flag is set. Any other sub-scene ignores this reply.
            if ((sceneMgr.currentObject as SeasonMainScene) is SeasonMainScene)
            {
                SeasonMainScene mainScene = sceneMgr.currentObject as SeasonMainScene;
                if (mainScene != null && isPostseasonRoundChange == true)
                    mainScene.RefreshMatchSchduleUI();
            }
        }
    }
    public void OnSend_R_SEASON_RECORD_I()
    {
        Net.GProtocol.OnSend_R_SEASON_RECORD_I();
    }
    void OnRecv_A_SEASON_RECORD_I(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_RECORD_I(reader);
        // A successful user-record reply always reloads the season.
        if (result.server == 0)
            sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
    }

    public void OnSend_R_SEASON_RECORD_AI()
    {
        Net.GProtocol.OnSend_R_SEASON_RECORD_AI();
    }
    void OnRecv_A_SEASON_RECORD_AI(PacketRead reader)
    {
        bool isRoundChange = false;

        Result result = Net.GProtocol.OnRecv_A_SEASON_RECORD_AI(reader, out isRoundChange);
        if (0 == result.server)
        {
            // The season is reloaded only when the parsed reply reports a round change. Otherwise
            // nothing visible changes here.
            if (isRoundChange)
            {
                sceneMgr.ChangeState(SeasonSubScene.Type.SeasonLoad, true);
            }
        }
    }

    public void OnSend_R_SEASON_CONDITION(int itemID, List<int> uniqueIDs)
    {
        Net.GProtocol.OnSend_R_SEASON_CONDITION(itemID, uniqueIDs);
    }
    void OnRecv_A_SEASON_CONDITION(PacketRead reader)
    {
        // The parser fills useInfo through ref with the item that was consumed.
        UsedItemInfo useInfo = new UsedItemInfo();

        Result result = Net.GProtocol.OnRecv_A_SEASON_CONDITION(reader, ref useInfo);
        switch ((int)result.server)
        {
            case (int) ERR_CODE.SUCCESS:
				// User data is refreshed only when a positive item ID was used. A zero ID skips
				// the refresh but still updates the lineup and shows the message.
				if(0 < useInfo.itemID)
				{
                    userBase.InitPrevExchange();
				}

                // 라인업 갱신
                SeasonLineupViewBoxUI lineupBox = SeasonLineupViewBoxUI.Refresh();                
                // A null result from Refresh skips re-applying the players; the success message
                // below is still shown.
                if (lineupBox != null)
                {
                    lineupBox.ApplyPlayers(seasonMgr.matchDataMgr.userTeamInfo, seasonMgr.userTeam);
                }

                // 메시지 출력
                MessageUI.Active(911195, 1.0f, true);
                break;
            // Server codes 1 and 2 each open a single-button alert with its own text ID. Any other
            // code is only logged.
            case 1:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911197);
                break;

            case 2:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911198);
                break;

            default:
                Debug.LogError(string.Format("#Network : OnRecv_A_SEASON_CONDITION Error {0}", result.ToString()));
                break;
        }
    }
    public void OnSend_R_SEASON_STAMINA(int itemID, List<int> uniqueIDs)
    {
        Net.GProtocol.OnSend_R_SEASON_STAMINA(itemID, uniqueIDs);
    }
    /// <summary>
    /// Mirrors the condition reply step for step, differing only in the parse call and the message
    /// IDs.
    /// </summary>
    void OnRecv_A_SEASON_STAMINA(PacketRead reader)
    {
        UsedItemInfo useInfo = new UsedItemInfo();

        Result result = Net.GProtocol.OnRecv_A_SEASON_STAMINA(reader, ref useInfo);
        switch ((int)result.server)
        {
            case (int) ERR_CODE.SUCCESS:
				if(0 < useInfo.itemID)
				{
                    userBase.InitPrevExchange();
				}

                // 라인업 갱신
                SeasonLineupViewBoxUI lineupBox = SeasonLineupViewBoxUI.Refresh();
                if (lineupBox != null)
                {
                    lineupBox.ApplyPlayers(seasonMgr.matchDataMgr.userTeamInfo, seasonMgr.userTeam);
                }

                // 메시지 출력
                MessageUI.Active(911196, 1.0f, true);
                break;
            case 1:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911199);
                break;
            case 2:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911200);
                break;
            default:
                Debug.LogError(string.Format("#Network : OnRecv_A_SEASON_STAMINA Error {0}", result.ToString()));
                break;
        }
    }
    public void OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
    }
    void OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader)
    {
        // Starts null and is filled through ref by the parser.
        RecharterResultInfo recharterResult = null;

        // Parsed by the DataGlobalProtocol singleton rather than Net.GProtocol, unlike the season
        // replies.
        Result protoResult = globalProtocol.OnRecv_A_TEAMCARD_RECHARTER(reader, ref recharterResult);

        if (protoResult.isOK)
        {
            // 화폐 갱신
            MainTopUI.RefreshMyMoney();
            MessageUI.Active(912054, 1.5f, true);
        }
        else
        {
            // On failure, the string for ID 925253 is used as a format template and {0} receives
            // the Result, so the Result's ToString text is shown.
            string resultString = Manage.Utility.GetString(925253);
            MessageUI.Active(string.Format(resultString, protoResult), 1.5f, true);
        }
    }

    public void OnSend_R_SEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster, PlayType playType, PlayStyle playStyle, int passInning, int uItemID)
    {
        Net.GProtocol.OnSend_R_SEASON_MATCHSTART(homeTeam, awayTeam, playRoster, playType, playStyle, passInning, uItemID);
    }
    void OnRecv_A_SEASON_MATCHSTART(PacketRead reader)
    {
        // Filled through ref by the parser.
        int passEventID = 0;

        Result result = Net.GProtocol.OnRecv_A_SEASON_MATCHSTART(reader, ref passEventID);

        // If the client-side check fails, a message is shown for 5 seconds, Assert(false) is
        // raised, and the method returns before any server code is looked at.
        if (result.isClientOK == false)
        {
            MessageUI.Active(911211, 5.0f, true, true, null, false);

            App.Utility.Assert(false);
            return;
        }

        switch (result.server)
        {
            case (int) ERR_CODE.SUCCESS:
                // On success the FailTutorialCount setting is reset to 0. The match is then
                // started and user data refreshed.
                GameSetting.UpdateSetting(SettingType.FailTutorialCount, 0);

                scene.OnMatchStart();
                userBase.InitPrevExchange();
                break;
            case 1:
                int recharterCount = 0;
                List<PlayerBase> checkPlayers = null;
                // Server code 1 collects roster players that need recharter, passing 5 along with
                // playRoster, and gets a player list and a count back.
                Manage.Utility.GetRecharterPlayerList(seasonMgr.playRoster,5,out checkPlayers, out recharterCount);
                // A positive count only shows a message. The recharter box opens only when the
                // count is 0 and the list still holds players.
                if (0 < recharterCount)
                {
                    MessageUI.Active(912032, 3.0f, true, true);
                } 
                else if (0 < checkPlayers.Count)
                {
                    PlayerRecharterBoxUI rBox = PlayerRecharterBoxUI.Open(checkPlayers);
                    if (rBox != null)
                    {
                        // Confirming in the box calls scene.OnSendPlayerRecharter. No cancel
                        // callback is set.
                        rBox.onRecharterOK = scene.OnSendPlayerRecharter;
                        rBox.onRecharterCancel = null;
                    }

                }


                break;
            // Server code 3 opens an alert; any other code is logged as a warning with the raw
            // server value.
            case 3:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911173);
                break;
            default:
                Debug.LogWarning(string.Format("Season : Season Start Game Error {0}", result.server));
                break;
        }
    }
    public void OnSend_R_SEASON_ONGAME_LOAD()
    {
        Net.GProtocol.OnSend_R_SEASON_ONGAME_LOAD();
    }
    void OnRecv_A_SEASON_ONGAME_LOAD(PacketRead reader)
    {
        // Filled through ref by the parser.
        GameLoader gameLoader = new GameLoader();

        Result result = Net.GProtocol.OnRecv_A_SEASON_ONGAME_LOAD(reader, ref gameLoader);
        if (0 == result.server)
        {
            userBase.InitPrevExchange();

            // Client code 1001 goes straight to the match-finish sub-scene instead of starting
            // play. Any other client value starts the match.
            if (result.client == 1001)
            {
                sceneMgr.ChangeState(SeasonSubScene.Type.MatchFinish, true);
            }
            else
            {
                scene.OnMatchStart();
            }
        }
    }
    public void OnSend_R_SEASON_MATCHEND()
    {
        Net.GProtocol.OnSend_R_SEASON_MATCHEND();
    }
    void OnRecv_A_SEASON_MATCHEND(PacketRead reader)
    {
        Result result;
        // Filled through ref with the match outcome and its reward.
        SeasonMatchResult matchResult = new SeasonMatchResult();

        result = Net.GProtocol.OnRecv_A_SEASON_MATCHEND(reader, ref matchResult);

        if (result.server == 0)
        {
            // 보상 확인 후 사용된 아이템 데이터 갱신
            if (matchResult.rewardInfo != null)
            {
                // User data is refreshed only when the picked reward's table entry has category
                // PlayerPiece and PlayerTBL returns data for the reward's itemCount, which is
                // passed as the lookup key.
                ItemUnit packUnit = matchResult.rewardInfo.pickItem;
                ItemTBLData itemData = Manage.Utility.GetItemData(packUnit.itemID);   
                if (itemData != null)
                {
                    if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
                    {
                        PlayerData player = PlayerTBL.GetData(packUnit.itemCount);
                        if (player != null)
                        {
                            userBase.InitPrevExchange();
                        }
                    }
                }
            }

            // 화폐 갱신(경기 보상)
            MainTopUI.RefreshMyMoney();
            // The money display is refreshed before switching to the result sub-scene, and the
            // reward check above also runs first.
            sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult, true);
        }
    }
    public void OnSend_R_SEASON_BREAKTIME()
    {
        Net.GProtocol.OnSend_R_SEASON_BREAKTIME();
    }
    void OnRecv_A_SEASON_BREAKTIME(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_BREAKTIME(reader);

        if (result.server == 0)
        {
            // The state changes to the main sub-scene before OnNextRound(true) is called.
            sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);
            scene.OnNextRound(true);
        }
    }

    /// <summary>
    /// Notification sends like this one have no matching reply case in OnRecvMessage.
    /// </summary>
    public void OnSend_N_SEASON_MATCHEND(int league)
    {
        Net.GProtocol.OnSend_N_SEASON_MATCHEND(league);
    }

    public void OnSend_R_SEASON_REWARD()
    {
        Net.GProtocol.OnSend_R_SEASON_REWARD();
    }
    void OnRecv_A_SEASON_REWARD(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_REWARD(reader);

        if (result.server == 0)
        {
            // A successful reward reply always leads to the season result sub-scene.
            sceneMgr.ChangeState(SeasonSubScene.Type.SeasonResult, true);
        }
    }
    public void OnSend_R_SEASON_POSTSEASON_INFO()
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_INFO();
    }
    void OnRecv_A_SEASON_POSTSEASON_INFO(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_INFO(reader);
        // Success here calls OnNextRound(false), while the simulation reply below passes true.
        if (result.server == (ushort) ERR_CODE.SUCCESS)
        {
            scene.OnNextRound(false);
        } 
    }
    public void OnSend_R_SEASON_POSTSEASON_SIMULATION(SeasonSeries seriesType, int sendStartRoundIndex)
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_SIMULATION(seriesType, sendStartRoundIndex);
    }

    void OnRecv_A_SEASON_POSTSEASON_SIMULATION(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_SIMULATION(reader);
        if (result.server == 0)
        {
            // Compared with 0 directly, not with ERR_CODE.SUCCESS.
            scene.OnNextRound(true);
        }
    }

    public void OnSend_R_SEASON_POSTSEASON_MATCHSTART(int homeTeam, int awayTeam, int playRoster, PlayType playType, PlayStyle playStyle, int passInning, int uItemID)
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART(homeTeam, awayTeam, playRoster, playType, playStyle, passInning, uItemID);
    }

    void OnRecv_A_SEASON_POSTSEASON_MATCHSTART(PacketRead reader)
    {
        int passEventID = 0;

        Result result = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_MATCHSTART(reader, ref passEventID);

        // Same client-side check and early return as the regular-season match start.
        if (result.isClientOK == false)
        {
            MessageUI.Active(911211, 5.0f, true, true, null, false);

            App.Utility.Assert(false);
            return;
        }

        // Unlike the regular match start, there is no recharter branch for code 1 and no setting
        // reset. Unknown codes are logged as errors rather than warnings.
        switch (result.server)
        {
            case (int) ERR_CODE.SUCCESS:
                scene.OnMatchStart();
                userBase.InitPrevExchange();
                break;
            case 3:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 911173);
                break;
            default:
                Debug.LogError(string.Format("#Network : Post-Season Start Game Error {0}", result.server));
                break;
        }
    }

    public void OnSend_R_SEASON_POSTSEASON_MATCHEND()
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_MATCHEND();
    }
    void OnRecv_A_SEASON_POSTSEASON_MATCHEND(PacketRead reader)
    {
        Result result;
        SeasonMatchResult matchResult = new SeasonMatchResult();

        result = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_MATCHEND(reader, ref matchResult);
        if (result.server == 0)
        {
            // The order here is money refresh, state change, then reward check. The regular-season
            // handler checks the reward before changing state.
            MainTopUI.RefreshMyMoney();
            sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult, true);

            // 보상 확인 후 사용된 아이템 데이터 갱신
            if (matchResult.rewardInfo != null)
            {
                ItemUnit packUnit = matchResult.rewardInfo.pickItem;

                ItemTBLData itemData = Manage.Utility.GetItemData(packUnit.itemID);   
                if (itemData != null)
                {
                    if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
                    {
                        PlayerData player = PlayerTBL.GetData(packUnit.itemCount);
                        if (player != null)
                        {
                            userBase.InitPrevExchange();
                        }
                    }
                }
            }
        }
    }

    public void OnSend_R_SEASON_POSTSEASON_REWARD()
    {
        Net.GProtocol.OnSend_R_SEASON_POSTSEASON_REWARD();
    }
    void OnRecv_A_SEASON_POSTSEASON_REWARD(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_POSTSEASON_REWARD(reader);

        if (result.server == 0)
        {
            sceneMgr.ChangeState(SeasonSubScene.Type.SeasonResult, true);
        }
    }

    public void OnSend_R_SEASON_END()
    {
        Net.GProtocol.OnSend_R_SEASON_END();
    }
    void OnRecv_A_SEASON_END(PacketRead reader)
    {
        int fame = 0;
        // The parser returns a value through out fame, which decides the branch below.
        Result result = Net.GProtocol.OnRecv_A_SEASON_END(reader, out fame);

        if (result.server == 0)
        {
            // User data is refreshed before the fame check, so the refresh happens on either
            // branch.
            userBase.InitPrevExchange(); //!< user data modify
            // Only a value of 8 cleans up the season manager and resets its status to None. Any
            // other value logs an error and pauses the editor through Debug.Break.
            if (fame == 8)
            {
                seasonMgr.Cleanup();
                seasonMgr.OnStatus(SeasonStatus.None);
            }
            else
            {
                Debug.LogError("!!!--ERROR--!!!");
                Debug.Break();

            }
            // The OK/Cancel prompt opens on both branches. Confirming calls scene.OnNextSeason.
            MessageBoxUI.Open(MsgType.OkCancel, scene.OnNextSeason, NotiType.Question, 911089, 911090);
        }
    }

    //========================================================================
    // Exit Season
    //========================================================================
    public void OnSend_R_SEASON_EXIT()
    {
        Net.GProtocol.OnSend_R_SEASON_EXIT();
    }
    void OnRecv_A_SEASON_EXIT(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_EXIT(reader);
        // On success a message is shown and the main menu scene is loaded. Any other code shows an
        // alert and stays in the season.
        switch ((ERR_CODE) result.server)
        {
            case ERR_CODE.SUCCESS:
                MessageUI.Active(911143, 1.5f, true);
                AppScene.Load(SceneType.MainMenuScene, true);
                break;
            default:
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 911000, 911144);
                break;
        }
    }


    //========================================================================
    // HomerunDerby
    //========================================================================
    public void OnSend_R_SEASON_HRDERBY_INFO()
    {
        Net.GProtocol.OnSend_R_SEASON_HRDERBY_INFO();
    }
    void OnRecv_A_SEASON_HRDERBY_INFO(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_INFO(reader);
        // As in the season info reply, both SUCCESS and server code 1 fall through to the client
        // switch.
        switch ((int)result.server)
        {
            case (int) ERR_CODE.SUCCESS:
            case 1:
                switch ((int)result.client)
                {
                    // Client 1001 opens the derby and 1002 jumps to its finish sub-scene. This is
                    // the only ChangeState call here with false. Client 1003 requests a derby
                    // start, whose reply opens the derby. Client 1004 shows a message and returns
                    // to the main sub-scene.
                    case 1001:
                        scene.OnHRDerbyOpen();
                        break;

                    case 1002:
                        sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyFinish, false);
                        break;
                    case 1003:
                        OnSend_R_SEASON_HRDERBY_START();
                        break;
                    case 1004:
                        MessageUI.Active(911702, 3.0f, true, true);
                        sceneMgr.ChangeState(SeasonSubScene.Type.SeasonMain, true);
                        break;
                }
                break;
            default:
                // Other server codes are logged. Unmatched client codes under a handled server
                // code do nothing.
                Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_INFO error({0})", result);
                break;
        }
    }
    public void OnSend_R_SEASON_HRDERBY_START()
    {
        Net.GProtocol.OnSend_R_SEASON_HRDERBY_START();
    }
    void OnRecv_A_SEASON_HRDERBY_START(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_START(reader);

        if (result.isOK)
        {
            // The derby is opened first, then user data is refreshed only if the derby players
            // include a user-controlled one.
            scene.OnHRDerbyOpen();

            HRDerbyPlayer userPlayer = hrDerbyMgr.players.FindUserControlPlayer();
            if (userPlayer != null)
            {
                userBase.InitPrevExchange();
            }
        }
        else
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_START error({0})", result.ToString());
    }

    public void OnSend_R_SEASON_HRDERBY_MATCHSTART()
    {
        Net.GProtocol.OnSend_R_SEASON_HRDERBY_MATCHSTART();
    }
    void OnRecv_A_SEASON_HRDERBY_MATCHSTART(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_MATCHSTART(reader);

        if (result.isOK)
        {
            // For the round the user plays, each side's simulCount and maxDistance are passed to
            // its own SetHomerun, away side first.
            HRDerbyRound currentRound = hrDerbyMgr.GetUserPlayRound();
            currentRound.awayPlayer.SetHomerun(currentRound.awayPlayer.simulCount, currentRound.awayPlayer.maxDistance);
            currentRound.homePlayer.SetHomerun(currentRound.homePlayer.simulCount, currentRound.homePlayer.maxDistance);
        }
        else
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_MATCHSTART error({0})", result.ToString());
    }

    public void OnSend_R_SEASON_HRDERBY_LOAD()
    {
        Net.GProtocol.OnSend_R_SEASON_HRDERBY_LOAD();
    }
    void OnRecv_A_SEASON_HRDERBY_LOAD(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_LOAD(reader);

        // A successful load starts the derby play itself.
        if (result.isOK)
            scene.OnHRDerbyStart();
        else
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_LOAD error({0})", result.ToString());
    }

    /// <summary>
    /// The throw and hit-result sends are notifications with no reply handled in this class.
    /// </summary>
    public void OnSend_N_SEASON_HRDERBY_THROW(int remainSecond, int concentrate)
    {
        Net.GProtocol.OnSend_N_SEASON_HRDERBY_THROW(remainSecond, concentrate);
    }

    public void OnSend_N_SEASON_HRDERBY_HITRESULT(bool isHome, int remainSecond, int concentrate, float distance, int homerunCount)
    {
        Net.GProtocol.OnSend_N_SEASON_HRDERBY_HITRESULT(isHome, remainSecond, concentrate, distance, homerunCount);
    }

    public void OnSend_R_SEASON_HRDERBY_MATCHEND()
    {
        Net.GProtocol.OnSend_R_SEASON_HRDERBY_MATCHEND();
    }
    void OnRecv_A_SEASON_HRDERBY_MATCHEND(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_MATCHEND(reader);

        // Only failure is acted on, by logging; a successful match-end reply changes nothing here.
        if (result.isOK == false)
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_MATCHEND error({0})", result.ToString());
    }

    public void OnSend_R_SEASON_HRDERBY_END()
    {
        Net.GProtocol.OnSend_R_SEASON_HRDERBY_END();
    }
    void OnRecv_A_SEASON_HRDERBY_END(PacketRead reader)
    {
        // Filled through ref with the derby rewards.
        List<ItemUnit> rewards = new List<ItemUnit>();

        Result result = Net.GProtocol.OnRecv_A_SEASON_HRDERBY_END(reader, ref rewards);

        if (result.isOK)
        {
            // Money is refreshed before the result sub-scene opens.
            MainTopUI.RefreshMyMoney();
            sceneMgr.ChangeState(SeasonSubScene.Type.HRDerbyResult, true);
        }
        else
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_HRDERBY_END error({0})", result.ToString());
    }

    //========================================================================
    // All-Star Breaktime
    //========================================================================
    public void OnSend_R_SEASON_ALLSTAR_START(PlayType playType, PlayStyle playStyle, int passInning, int uItemID)
    {
        Net.GProtocol.OnSend_R_SEASON_ALLSTAR_START(playType, playStyle, passInning, uItemID);
    }
    void OnRecv_A_SEASON_ALLSTAR_START(PacketRead reader)
    {
        int passEventID = 0;

        Result result = Net.GProtocol.OnRecv_A_SEASON_ALLSTAR_START(reader, ref passEventID);

        // Same client-side check and early return as the other match-start replies.
        if (result.isClientOK == false)
        {
            MessageUI.Active(911211, 5.0f, true, true, null, false);

            App.Utility.Assert(false);
            return;
        }

        // On success the match starts and user data is refreshed. On failure the scene goes back
        // to the all-star break before the error is logged.
        if (result.isOK == true)
        {
            scene.OnMatchStart();
            userBase.InitPrevExchange();
        }
        else
        {
            scene.OnAllStarBreak();
            Debug.LogErrorFormat("[Season] OnRecv_A_SEASON_ALLSTAR_START error({0})", result.ToString());
        }
    }

    public void OnSend_R_SEASON_ALLSTAR_END()
    {
        Net.GProtocol.OnSend_R_SEASON_ALLSTAR_END();
    }
    void OnRecv_A_SEASON_ALLSTAR_END(PacketRead reader)
    {
        Result result;
        SeasonMatchResult matchResult = new SeasonMatchResult();

        // On success this runs the same PlayerPiece reward check as the regular match end, then
        // refreshes money and opens the result sub-scene.
        result = Net.GProtocol.OnRecv_A_SEASON_ALLSTAR_END(reader, ref matchResult);
        if (result.isOK)
        {
            // 보상 확인 후 사용된 아이템 데이터 갱신
            if (matchResult.rewardInfo != null)
            {
                ItemUnit packUnit = matchResult.rewardInfo.pickItem;
                ItemTBLData itemData = Manage.Utility.GetItemData(packUnit.itemID);   
                if (itemData != null)
                {
                    if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerPiece)
                    {
                        PlayerData player = PlayerTBL.GetData(packUnit.itemCount);
                        if (player != null)
                        {
                            userBase.InitPrevExchange();
                        }
                    }
                }
            }

            MainTopUI.RefreshMyMoney();
            sceneMgr.ChangeState(SeasonSubScene.Type.MatchResult, true);
        }
    }
    public void OnSend_N_SEASON_ALLSTAR_SKIP()
    {
        // Sends the skip notification only; no reply for it is routed here.
        Net.GProtocol.OnSend_N_SEASON_ALLSTAR_SKIP();
    }

    //========================================================================
    // Mission
    //========================================================================
    public void OnSend_R_SEASON_MISSION_LIST()
    {
        // If the mission manager is already valid, an error is logged and the editor pauses. The
        // request is still sent afterwards.
        if (seasonMgr.missionMgr.isValid)
        {
            Debug.LogError("[SEASON] mission manager is rebuild!");
            Debug.Break();
        }

        Net.GProtocol.OnSend_R_SEASON_MISSION_LIST();
    }
    void OnRecv_A_SEASON_MISSION_LIST(PacketRead reader)
    {
        Result result = Net.GProtocol.OnRecv_A_SEASON_MISSION_LIST(reader);

        if (result.server == 0)
        {
            // The mission UI is refreshed only when the current sub-scene object is a
            // SeasonMainScene. Any other sub-scene ignores the reply.
            SeasonMainScene mainScene = sceneMgr.currentObject as SeasonMainScene;
            if (mainScene != null)
                mainScene.RefreshSeasonMissionUI();
        }
    }

}
