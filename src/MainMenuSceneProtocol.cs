/*
 * Handles the main menu's network replies. Initialize stores the scene and passes OnRecvMessage to
 * NetworkManager.CallBackRecv. Destroy clears the scene and passes GlobalProtocol.OnRecvMessage to
 * CallBackRecv instead. While the menu is live, the reply types in the switch are handled here and
 * any other type is forwarded to GlobalProtocol. Handlers decode replies through Net.GProtocol,
 * update UserBase daily data and DailyCheckBox, and then ask the scene to refresh money or user
 * properties. OnSend_R_HOTTIME_INFO locks its packet type and shows the waiting UI, and
 * OnRecv_A_HOTTIME_INFO releases both.
 */
using UnityEngine;
using Net;
using Manage;
using System.Text;
using System.Collections.Generic;

public class MainMenuSceneProtocol : IProtocol
{
    private static NetworkCallBack.OnRecvMessage gm = null;

    /// <summary>
    /// Null before Initialize and after Destroy. Handlers check it before calling back into the
    /// scene.
    /// </summary>
    private MainMenuScene scene = null;
    /// <summary>
    /// Reads the singleton on each access instead of caching it.
    /// </summary>
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }

    //==== [Method] ============================================================
    /// @brief 초기화
    public bool Initialize(IScene obj)
    {
        // Any other IScene type gives null here. Initialize then logs an error and returns false
        // without registering a callback.
        scene = obj as MainMenuScene;
        if ( null == scene ) 
        {
            Debug.LogError("[PROTOCOL] menu scene object failed!");
            return false;
        }        

        // Destroy later passes GlobalProtocol.OnRecvMessage to this same call, which hands replies
        // back to the global handler.
        netMgr.CallBackRecv(OnRecvMessage);
        return true;
    }

    //------------------------------------------------
    public void Destroy()
    {
        scene = null;
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }

	//------------------------------------------------
    public void OnRecvMessage(PROTOCOL_TYPE pType, PacketRead reader)
    {
        // Only the five reply types listed are handled here. Any other type goes to
        // GlobalProtocol, so global replies keep working while the menu is active.
        switch ( pType )
		{
		// 보낼때 타입을 핫타임 인포로 보냈지만 그냥 여기서 같이 받을께시~ - :D 
		case PROTOCOL_TYPE.A_HOTTIME_INFO:                      OnRecv_A_HOTTIME_INFO( reader ); break;

        // NEW데일리 이벤트 관련 프로토콜.
        case PROTOCOL_TYPE.A_DAILY_UPDATE_ATTENDANCE:           OnRecv_A_DAILY_UPDATE_ATTENDANCE(reader); break;
        case PROTOCOL_TYPE.A_DAILY_GIFT_ADD:                    OnRecv_A_DAILY_GIFT_ADD(reader); break;

        // NEW유저 이벤트 관련 프로토콜.
        case PROTOCOL_TYPE.A_DAILY_UPDATE_COMEBACK:              OnRecv_A_DAILY_UPDATE_COMEBACK( reader ); break;
        case PROTOCOL_TYPE.A_COMEBACK_MISSION_REWARD:           OnRecv_A_COMEBACK_MISSION_REWARD( reader ); break;
        default:	        					                GlobalProtocol.OnRecvMessage( pType, reader ); break;
        }
    }
	//------------------------------------------------
	/// @brief 핫타임 인포 요청 , 이벤트들의 정보를 가져옴.
    /// @desc 핫타임으로 보내지만 API에 있는 정보도 함께 가져옴 
	public void OnSend_R_HOTTIME_INFO()
	{
		// When Lock refuses, the method returns before the waiting UI is shown, so nothing is left
		// to undo.
		if ( !Packet.Lock(PROTOCOL_TYPE.R_HOTTIME_INFO) )
			return;

		WaitingUI.Active(true);
		
		// The request has no body and is sent unencrypted; only the packet type is written.
		PacketWriter	writer	= netMgr.PacketEx(PROTOCOL_TYPE.R_HOTTIME_INFO, PACKET_ENCRYPT_TYPE.pET_NONE);
	
		writer.SendPacketEx(false);
	}
	//------------------------------------------------
    /// @brief 공지 받음. 공지 알림은 항시 보이는 것이므로 서버에서 시간 체크는 하지 않음. ( on/off 시간 필요 함. ) , API에 있는 이벤트 정보도 같이 받아옴
    private void OnRecv_A_HOTTIME_INFO( PacketRead reader )
	{
		// The unlock and the hidden waiting UI come before parsing, so both happen whatever the
		// packet contains.
		Packet.Unlock( PROTOCOL_TYPE.R_HOTTIME_INFO );

		WaitingUI.Active(false);

        List<HotTimeEvent>	hotTimeEvent	= new List<HotTimeEvent>();

        // 핫타임 파싱.
        byte		hotTimeMaxCount	= reader.ReadByte();
        // Fields must be read in the exact order the server writes them. Each hot time entry takes
        // 11 bytes (1+1+4+1+4), so a count of 2 consumes 22 bytes. The counts are bytes, which
        // caps each loop at 255 entries.
        byte		hotTimeCount	= reader.ReadByte();

        for(byte i=0; i<hotTimeCount; ++i)
        {
            HotTimeEvent hotTime	= new HotTimeEvent();
            hotTime.btMode			= reader.ReadByte();
            hotTime.btDetail		= reader.ReadByte();
            hotTime.nExpireTime		= reader.ReadInt32();
            hotTime.btType			= reader.ReadByte();
            hotTime.nValue			= reader.ReadInt32();
            hotTimeEvent.Add(hotTime);
        }

		// API Key Reward Event 파싱.
		byte		apiCount			= reader.ReadByte(); 

        for (byte i = 0; i < apiCount; ++i)
        {
            HotTimeEvent apiEvent	= new HotTimeEvent();
            // API entries carry a sequence number and play and item fields, which makes each one
            // 28 bytes in this read order.
            apiEvent.nSeq			= reader.ReadInt32();
            apiEvent.btMode			= reader.ReadByte();
            apiEvent.btDetail		= reader.ReadByte();
            apiEvent.nExpireTime	= reader.ReadInt32();
            apiEvent.btType			= reader.ReadByte();
            apiEvent.btPlayType		= reader.ReadByte();
            apiEvent.nPlayCount		= reader.ReadInt32();
            apiEvent.nMaxCount		= reader.ReadInt32();
            apiEvent.nItemUID		= reader.ReadInt32();
            apiEvent.nItemCount		= reader.ReadInt32();
            hotTimeEvent.Add( apiEvent );
        }

        if(hotTimeEvent.Count == 0) return;
     }
	
	#region NEW Attendance
    #region NEW Attendance.Send
    // @brief 일일 출석 체크.
    private void OnSend_R_DAILY_UPDATE_ATTENDANCE()
    {
        Net.GProtocol.OnSend_R_DAILY_UPDATE_ATTENDANCE();
    }
    #endregion
    #region NEW Attendance.Recv
    private void OnRecv_A_DAILY_UPDATE_ATTENDANCE( PacketRead reader )
    {
        byte dayIndex       = 0;
        int itemUID     = 0;
        int itemCount   = 0;

        // GProtocol fills dayIndex, itemUID and itemCount through the ref parameters and reports
        // success in pr.
        var pr = Net.GProtocol.OnRecv_A_DAILY_UPDATE_ATTENDANCE( reader, ref dayIndex, ref itemUID, ref itemCount );
        if ( pr.isOK )
        {
            ItemTBLData item = ItemTBL.GetData( itemUID );
            // When the rewarded item is missing from ItemTBL, the method returns before any daily
            // data or UI is updated.
            if ( item == null ) return;

            // 서버로 부터 받은 출석 체크 데이터를 이용해서 갱신.
            Singleton<UserBase>.Inst.dailyData.SetLogintCount( dayIndex );
            // The same server day index drives both the stored login count and the highlighted
            // check box.
            DailyCheckBox.Adjust_CheckElement( dayIndex );

            Singleton<UserBase>.Inst.InitPrevExchange();

            if ( null != scene )
            {
                // The scene is refreshed only while it is still attached, because Destroy sets it
                // to null.
                scene.Adjust_UserProperty();
            }
        }
    }
    #endregion
    #endregion
    #region NEW Attendance Gift
    #region NEW Attendance Gift.Send
    // @brief 선물 요청.
    private void OnSend_R_DAILY_GIFT_ADD()
    {
        Net.GProtocol.OnSend_R_DAILY_GIFT_ADD();
    }
    #endregion
    #region NEW Attendance Gift.Recv
    private void OnRecv_A_DAILY_GIFT_ADD( PacketRead reader )
    {
        byte backUpDataLength   = 0;
        byte resultDayCount     = 0;
        long nowTime            = 0;

        var pr = Net.GProtocol.OnRecv_A_DAILY_GIFT_ADD( reader, ref backUpDataLength, ref resultDayCount, ref nowTime );

        if ( pr.isOK )
        {
            // 계산해서 갱신되는 UI정보
            Singleton<UserBase>.Inst.dailyData.SetLogintCount( resultDayCount );

            // 여기가 제일 정확할거 같아서 호출.
            MainTopUI.RefreshMyMoney();

            // SetLogintCount and RefreshMyMoney have already run at this point. A failed lookup
            // below therefore skips only the check box update and the scene refresh.
            DailyGiftList eventData = DailyGiftTBL.GetDataList(backUpDataLength);

            if ( null == eventData )
            {
                return;
            }

            DailyGiftData backUpData = eventData.GetData(resultDayCount);

            if ( null == backUpData )
            {
                return;
            }

            ItemTBLData itemData = ItemTBL.GetData( backUpData.nItemUID );
            if ( itemData == null )
            {
                return;
            }

            string format = string.Format( Utility.GetString( 936027 ), resultDayCount );
            DailyCheckBox.Adjust_CheckElement( resultDayCount );

            if ( null != scene )
            {
                scene.Adjust_UserProperty();
            }
        }
        else
        {
            // The failure message is shown only when pr is not OK; a successful reply with missing
            // table data shows nothing.
            MessageUI.Active( 936026, 2 ); // 선물 받기 실패.
        }
    }
    #endregion
    #endregion
    #region New Comeback Event
    #region New Comback.Send

    // @brief 접속시 현재 정보 요청.
    private void OnSend_R_DAILY_UPDATE_COMEBACK()
    {
        Net.GProtocol.OnSend_R_DAILY_UPDATE_COMEBACK();
    }
    #endregion

    #region New Comback.Recv
    private void OnRecv_A_DAILY_UPDATE_COMEBACK(PacketRead reader)
    {
        byte newDailyDay        = 0;
        int rewardItemUid       = 0;
        int rewardItemCount     = 0;

        var pr = Net.GProtocol.OnRecv_A_DAILY_UPDATE_COMEBACK(reader, ref newDailyDay, ref rewardItemUid, ref rewardItemCount);

        // Only OK changes state. EVENT_END, EVENT_DAILY_MAX and any other code leave data and UI
        // untouched.
        switch(pr.server)
        {
            case (int)ErrorCode.OK:
            {
                // TBL에서 아이템 체크
                ItemTBLData data = ItemTBL.GetData(rewardItemUid);
                // An unknown reward item stops the update before any new daily data is changed.
                if (data == null) return;

                // 서버로 부터 받은 출석 체크 데이터를 이용해서 갱신.
                Singleton<UserBase>.Inst.newDailyData.SetLoginCount(newDailyDay);
                // The server's day is written to both the login count and the attendance received
                // count.
                Singleton<UserBase>.Inst.newDailyData.SetAttendRecvCount(newDailyDay);
                DailyCheckBox.Adjust_CheckElement(newDailyDay);

                // term and userCase come from newDailyData after the counts above were updated.
                OnSendLogRecvCombackGift(Singleton<UserBase>.Inst.newDailyData.term, 
                                            Singleton<UserBase>.Inst.newDailyData.userCase, 
                                            newDailyDay );

                if(null != scene)
                {
                    // Only money info is refreshed here, not the monthly data that
                    // Adjust_UserProperty also covers.
                    scene.Adjust_MoneyInfo();
                }
            }
            break;

            case (int) ErrorCode.EVENT_END: 
                {
                    // 이벤트가 끝난것으로 간주하는게 아니라 만료된 정보인 것으로 간주하는게 맞음. 딱히 처리해줄만한 건 없는 것으로 보임.
                } 
                break; 

            // 수령한 최대 출석 횟수에 도달하였을 때.
            case (int) ErrorCode.EVENT_DAILY_MAX:
                {
                   // 이것도 이벤트가 끝난것으로 간주하는게 아니라 만료된 정보인 것으로 간주하는게 맞음. 딱히 처리해줄만한 건 없는 것으로 보임.
                }
                break;
        }
    }
    #endregion
    //------------------------------------------------
    public void OnSendLogRecvCombackGift(int term, int userCase, int day)
    {
        // Calls InitPrevExchange on UserBase, which the attendance handler also does after its
        // update.
        Singleton<UserBase>.Inst.InitPrevExchange();
    }
    #endregion


    #region New Comback.MissionReward.Recv
    //------------------------------------------------
    // @brief : 미션 보상 수령하는 프로토콜.
    private void OnRecv_A_COMEBACK_MISSION_REWARD( PacketRead reader )
    {
        ItemUnitEx itemInformation = null;

        var pr                      = Net.GProtocol.OnRecv_A_COMEBACK_MISSION_REWARD( reader , ref itemInformation );

        if ( pr.isOK )
        {
            // userCase 1 and 2 open the same dialog and differ only in the second string. Any
            // other case shows no dialog, but the money, mission and log steps still run.
            // itemInformation must be filled by GProtocol whenever pr is OK.
            switch(Singleton<UserBase>.Inst.newDailyData.userCase)
            {
                case 1: // 일일미션 6스테이지.
                    {
                        string msg = string.Format(Utility.GetString(936036), Singleton<UserBase>.Inst.newDailyData.mission_Current, Utility.GetString(936003));
                        MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, itemInformation.itemID, itemInformation.itemCount, MsgType.Ok, null, NotiType.Notification, null, msg, null, null);
                    }break;

                case 2: //사용자별 미션 6스테이지.
                    {
                        string msg = string.Format(Utility.GetString(936036), Singleton<UserBase>.Inst.newDailyData.mission_Current, Utility.GetString(936031));
                        MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, itemInformation.itemID, itemInformation.itemCount, MsgType.Ok, null, NotiType.Notification, null, msg, null, null);
                    }break;
            }

            if ( null != scene )
            {
                scene.Adjust_MoneyInfo();
            }

            // Passes the current mission stage and received count from newDailyData to the check
            // box mission display.
            DailyCheckBox.Adjust_NewDailyMission(
                Singleton<UserBase>.Inst.newDailyData.mission_Current,
                Singleton<UserBase>.Inst.newDailyData.mission_RecvCount);

            int term = Singleton<UserBase>.Inst.newDailyData.term;
            int userCase = Singleton<UserBase>.Inst.newDailyData.userCase;
            int missionStage = Singleton<UserBase>.Inst.newDailyData.mission_Current;
            // The stage is read after the reward was applied, so the lookup uses the current
            // mission stage.
            WriteLogRecvComebackMissionReward(term, userCase, missionStage); 
        }
    }
    
    private void WriteLogRecvComebackMissionReward( int term, int userCase, int missionStage )
    {
        // The lookup is keyed by term, userCase and mission stage. When nothing matches, the
        // method logs an error, hides the waiting UI and skips InitPrevExchange.
        var data = Singleton<NewDailyMissionTBL>.Inst.GetData( term, userCase, missionStage );

        if ( null == data )
        {
            Debug.LogError( "DataGlobal::OnRecv_A_ADAPTMISSION_REWARD()__Failed_RecvMissionReward" );
            WaitingUI.Active(false);
            return;
        }

        Singleton<UserBase>.Inst.InitPrevExchange();
    }
    #endregion
}
