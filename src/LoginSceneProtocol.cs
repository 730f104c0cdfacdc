/*
 * Handles the login scene's network messages for the game server and for the club server.
 * Initialize binds the two receive callbacks of NetworkManager to this object, and Destroy hands
 * the club callback back to GlobalProtocol; messages not handled here are passed on to
 * GlobalProtocol. The account login request sends the platform user's credentials, and its answer
 * either leaves the scene running or shows a dialog and loads BreakScene. The club path runs as a
 * chain: R_CLUB_CONNECT, then A_CLUB_CONNECT, then a club server connection, then R_CLUB_USERJOIN
 * and A_CLUB_USERJOIN. Each branch of that chain ends by loading MainMenuScene.
 */
using UnityEngine;
using Net;
using Gong.Platform;

public class LoginSceneProtocol : IProtocol
{
    #region Properety
    /// <summary>
    /// Set by Initialize and cleared by Destroy; stays null when Initialize gets an object that is
    /// not a LoginScene.
    /// </summary>
    LoginScene scene
    {
        get;
        set;
    }

    NetworkManager netMgr
    {
        get { return Singleton<NetworkManager>.Inst; }
    }

    ClubManager clubMgr
    {
        get { return Singleton<ClubManager>.Inst; }
    }

    #endregion

    public bool Initialize(IScene obj)
    {
        // The as cast gives null instead of throwing for any other scene type, and the check below
        // turns that into a false return.
        scene = obj as LoginScene;
        if (null == scene)
        {
            GPSDK.PushLog("[PROTOCOL] Login scene object failed!");
            return false;
        }

        // Network Recevier
        netMgr.CallBackRecv(OnRecvMessage);
        netMgr.CallBackRecvCx(OnRecvMessageCX);
        return true;
    }

    public void Destroy()
    {
        scene = null;
        // Only the club receive callback is reset, to GlobalProtocol; the game-server callback is
        // left as it is.
        netMgr.CallBackRecvCx(GlobalProtocol.OnRecvMessageCX);
    }


    #region Game Protocol

    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        switch( pType )
        {
            case PROTOCOL_TYPE.A_GAMEACCOUNT_LOGIN:         OnRecv_A_GAMEACCOUNT_LOGIN(reader);         break;

            // These three load messages get the same GlobalProtocol handling as the default case.
            case PROTOCOL_TYPE.E_LOAD_GAMEINFO:				/*"E_LOAD_GAMEINFO"		*/
            case PROTOCOL_TYPE.E_LOAD_CARDINFO:				/*"E_LOAD_CARDINFO"		*/
            case PROTOCOL_TYPE.E_LOAD_ITEMINFO:
                GlobalProtocol.OnRecvMessage(pType, reader);
                break;

            case PROTOCOL_TYPE.A_CLUB_CONNECT:              OnRecv_A_CLUB_CONNECT(reader);              break;
            default:                                        GlobalProtocol.OnRecvMessage(pType, reader);
                break;
        }
    }

    /// <summary>
    /// 클럽 서버 프로토콜.
    /// </summary>
    public void OnRecvMessageCX(PROTOCOL_TYPE_CX pType, PacketRead reader)
    {
        switch (pType)
        {
            case PROTOCOL_TYPE_CX.A_CLUB_USERJOIN:          OnRecv_A_CLUB_USERJOIN(reader);     break;
            default:                                        GlobalProtocol.OnRecvMessageCX(pType, reader);  return;
        }
    }

    #endregion

    #region  Account Network

    public void OnSend_R_GAMEACCOUNT_LOGIN()
    {
        // Uses the SDK's current user, so the platform login has to be finished first; its
        // platform UID, game token and uid go into the request.
        GPUser sUser = GPSDK.getUser();

        Net.GProtocol.OnSend_R_GAMEACCOUNT_LOGIN(
            sUser.platformUID,
            sUser.gameToken,
            sUser.uid,
            BuildConfig.VersionName,
            (byte)BuildConfig.buildMarket,
            string.Empty,
            Garlania.Analytics.DeviceModel,
            0,
            GameSetting.IsPushGame,
            GameSetting.IsPushNight,
            System.DateTime.Now.ToOADate());
        Debug.Log("################################################################################################## BuildConfig.VersionName : " + BuildConfig.VersionName);
    }

    void OnRecv_A_GAMEACCOUNT_LOGIN(PacketRead reader)
    {
        // response message.
        string sMessage = string.Empty;
        // The parser fills sMessage through ref, and rs.code picks the branch below.
        Result rs = Net.GProtocol.OnRecv_A_GAMEACCOUNT_LOGIN(reader, ref sMessage);

        // Result Check
        switch (rs.code)
        {
            // Codes 0, 1, 77 and 78 return early, so BreakScene is not loaded; 77 and 78 also show
            // a dialog recommending an update.
            case 0:
            case 1:
            case 77: //LOGIN_RESULT_CODE_GAME_MAINTENANCE_RECOMMAND - update                   77			
            case 78: //LOGIN_RESULT_CODE_GAME_UPDATE_RECOMMAND -update 
                {
                    if (rs.code == 77 || rs.code == 78)
                    {
                        MessageBoxUI.Open(
                           MsgType.Ok, OnUpdateVersionRecommand,
                           NotiType.Alert, null, Manage.Utility.GetString(999045), null, null);
                    }
                }
                return;
            // All remaining codes show a dialog and then fall through to the BreakScene load; four
            // of these five dialogs quit the app on OK.
            case LOGIN_RESULT_CODE.AUTH_FAILED:   //LOGIN_RESULT_CODE_AUTH_FAILED				0x02	//인증 실패
                MessageBoxUI.Open(
                    MsgType.Ok, AppMaster.OnForceQuit,
                    NotiType.Alert, null, Manage.Utility.GetString(999027), null, null);
                break;
            case LOGIN_RESULT_CODE.INCORRECT_REQ:   //LOGIN_RESULT_CODE_INCORRECT_REQ			0x03	//잘못된 요청
                MessageBoxUI.Open(
                    MsgType.Ok, AppMaster.OnForceQuit,
                    NotiType.Alert, null, Manage.Utility.GetString(999028), null, null);
                break;
            case LOGIN_RESULT_CODE.GAME_VERSION_UPDATE:   // //LOGIN_RESULT_CODE_GAME_VERSION_UPDATE	0x0c	

                MessageBoxUI.Open(
                    MsgType.Ok, AppMaster.OnUpdateVersion,
                    NotiType.Alert, null, LoginStateCDNCheck.marketConfig.mustUpdateMessage, null, null);

                break;
            case LOGIN_RESULT_CODE.GAME_MAINTENANCE:   //LOGIN_RESULT_CODE_GAME_MAINTENANCE		0x0d	

                MessageBoxUI.Open(
                    MsgType.Ok, AppMaster.OnForceQuit,
                    NotiType.Alert, null, LoginStateCDNCheck.serverConfig.maintenanceMessage, null, null);
                break;
            default:
                MessageBoxUI.Open(
                    MsgType.Ok, AppMaster.OnForceQuit,
                    NotiType.Alert, null, string.Format("{0} [{1}]", Manage.Utility.GetString(999029), rs), null, null);
                break;
        }

        // Load Break Scene.
        AppScene.Load(SceneType.BreakScene);
    }


        /// <summary>
        /// On OK, opens the store URL from the market config, but only on Android and iOS; other
        /// platforms and other buttons do nothing.
        /// </summary>
        void OnUpdateVersionRecommand(MsgID id)
        {
            if (id == MsgID.Ok)
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.Android:
                    case RuntimePlatform.IPhonePlayer:
                        Application.OpenURL(LoginStateCDNCheck.marketConfig.url);
                        break;
                }
            }
        }

    public void OnSend_R_CLUB_CONNECT()
    {
        // The waiting indicator stays up until OnRecv_A_CLUB_CONNECT hides it.
        WaitingUI.Active(true);

        Net.GProtocol.OnSend_R_CLUB_CONNECT();
    }

    void OnRecv_A_CLUB_CONNECT(PacketRead reader)
    {
        Net.Result sResult = Net.GProtocol.OnRecv_A_CLUB_CONNECT(reader);

        // Waiting Off.
        WaitingUI.Active(false);

        // Result Check.
        switch (sResult.server)
        {
            // When server is 0 the club server is connected; any other value skips the club and
            // goes to the main menu.
            case 0:
                netMgr.ConnectToServerEx(OnCServerConnectResult, SERVER_TYPE.CSERVER);
                // The club receive callback is set right after the connection starts, so
                // A_CLUB_USERJOIN reaches OnRecvMessageCX.
                netMgr.CallBackRecvCx(OnRecvMessageCX);
                break;
            default:
                Singleton<UserBase>.Inst.InitPrevExchange();
                AppScene.Load(SceneType.MainMenuScene);
                break;
        }
    }

    public void OnCServerConnectResult(NetworkResult result)
    {
        if (false == result.bResult)
        {
            GPSDK.PushLog("##Network connect failed!!");
            {
                // On a failed connection a message is shown and the main menu loads without
                // joining the club.
                MessageUI.Active(912104);
                AppScene.Load(SceneType.MainMenuScene);
            }
            return;
        }

        OnSend_R_CLUB_USERJOIN();
    }

    public void OnSend_R_CLUB_USERJOIN()
    {
        // clubMgr.clubBase has to be set, because its club key is part of the request.
        Net.GProtocol.OnSend_R_CLUB_USERJOIN(Singleton<ServiceModule>.Inst.GetPID(), BuildConfig.VersionName, (byte)BuildConfig.buildMarket, clubMgr.clubBase.clubKey);
    }

    void OnRecv_A_CLUB_USERJOIN(PacketRead reader)
    {
        Net.Result sResult = Net.GProtocol.OnRecv_A_CLUB_USERJOIN(reader);

        // Result Check.
        if (0 < sResult.code)
        {
            netMgr.Disconnect(SERVER_TYPE.CSERVER);
        }

        Singleton<UserBase>.Inst.InitPrevExchange();
        
        AppScene.Load(SceneType.MainMenuScene);
    }

    #endregion
}
