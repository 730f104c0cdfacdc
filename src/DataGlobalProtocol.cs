using UnityEngine;
using System.Collections.Generic;
using Manage;
using System;
using Garlania.IAP;

public class DataGlobalProtocol : Singleton<DataGlobalProtocol> {

	#region Property

	protected UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    
    string vsUserName = string.Empty;
    int vsUserIndex = 0;
    #endregion

    #region Recv Packet
    public void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader)
    {
#if TESTNET
Debug.LogWarning("##Network : " + type.ToString());
#endif
        switch (type)
        {
        case PROTOCOL_TYPE.E_LOAD_GAMEINFO:			OnRecv_E_LOAD_GAMEINFO(reader);				break;
        case PROTOCOL_TYPE.E_LOAD_CARDINFO:			OnRecv_E_LOAD_CARDINFO(reader);				break;
        case PROTOCOL_TYPE.E_LOAD_ITEMINFO:			OnRecv_E_LOAD_ITEMINFO(reader);				break;
        case PROTOCOL_TYPE.E_LOAD_CLUBINFO:			OnRecv_E_LOAD_CLUBINFO(reader);				break;
        case PROTOCOL_TYPE.E_USER_LOGOUT:			OnRecv_E_USER_LOGOUT(reader);				break;
        case PROTOCOL_TYPE.A_TEAMCARD_UPDATE_STAT:	OnRecv_A_TEAMCARD_UPDATE_STAT(reader);		break;
        case PROTOCOL_TYPE.A_TEAMCARD_RESET_STAT:	OnRecv_A_TEAMCARD_RESET_STAT(reader);		break;
		case PROTOCOL_TYPE.A_TEAMCARD_USE_EXPITEM:	OnRecv_A_TEAMCARD_USE_EXPITEM(reader);		break;
		case PROTOCOL_TYPE.A_TEAMCARD_RECORD:		OnRecv_A_TEAMCARD_RECORD(reader);			break;
        case PROTOCOL_TYPE.A_TEAMCARD_RECHARTER:    OnRecv_A_TEAMCARD_RECHARTER(reader);        break;
        case PROTOCOL_TYPE.A_TEAMCARD_SKILL_REGRANT:OnRecv_A_TEAMCARD_SKILL_REGRANT(reader);      break;
        case PROTOCOL_TYPE.A_CARD_PRICE:            OnRecv_A_CARD_PRICE(reader);                  break;

        case PROTOCOL_TYPE.A_USER_LINEUP:			OnRecv_A_USER_LINEUP(reader);				break;
        case PROTOCOL_TYPE.E_PACKAGE_OPEN:			OnRecv_E_PACKAGE_OPEN(reader);				break;
        case PROTOCOL_TYPE.E_MONEYPACK_OPEN:		OnRecv_E_MONEYPACK_OPEN(reader);			break;
        case PROTOCOL_TYPE.E_PIECEBOX_OPEN:			OnRecv_E_PIECEBOX_OPEN(reader);				break;
        case PROTOCOL_TYPE.E_CARD_OPEN:				OnRecv_E_CARD_OPEN(reader);					break;
		case PROTOCOL_TYPE.E_CONTENTS_NOTI:			OnRecv_E_CONTENTS_NOTI(reader);				break;
        case PROTOCOL_TYPE.E_CONTENTS_NOTI_EX:		OnRecv_E_CONTENTS_NOTI_EX(reader);			break;
        case PROTOCOL_TYPE.E_ACHIEVEMENT_CHECK:		OnRecv_E_ACHIEVEMENT_CHECK(reader);			break;
		case PROTOCOL_TYPE.A_SHOP_LIST:				OnRecv_A_SHOP_LIST(reader);					break;
		case PROTOCOL_TYPE.A_SHOP_BUY:				OnRecv_A_SHOP_BUY(reader);					break;
		case PROTOCOL_TYPE.A_SHOP_MONTHLY_LIST:     OnRecv_A_SHOP_MONTHLY_LIST(reader);			break;
		case PROTOCOL_TYPE.A_SHOP_SPACIAL_LIST:     OnRecv_A_SHOP_SPACIAL_LIST(reader);			break;
		case PROTOCOL_TYPE.A_SHOP_COMEBACK_LIST:    OnRecv_A_SHOP_COMEBACK_LIST(reader);		break;
		case PROTOCOL_TYPE.E_BROADCAST_MESSAGE:     OnRecv_E_BROADCAST_MESSAGE(reader);			break;
		case PROTOCOL_TYPE.E_NOTICE:				OnRecv_E_NOTICE(reader);					break;
        case PROTOCOL_TYPE.E_SHOP_CHAIN_LIST:       OnRecv_E_SHOP_CHAIN_LIST(reader);			break;
		case PROTOCOL_TYPE.E_COMEBACK_MISSION_CHECK:OnRecv_E_COMEBACK_MISSION_CHECK(reader);	break;
		case PROTOCOL_TYPE.A_ROSTER_PURCHASE:     OnRecv_A_ROSTER_PURCHASE(reader);			break;
        case PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND:OnRecv_A_EXERCISE_INVITE_SEND(reader);		break;
        case PROTOCOL_TYPE.A_EXERCISE_INVITE_SEND_CANCEL: OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(reader); break;
        case PROTOCOL_TYPE.E_EXERCISE_INVITE:     OnRecv_E_EXERCISE_INVITE(reader);				break;
        case PROTOCOL_TYPE.A_EXERCISE_INVITE_JOIN:OnRecv_A_EXERCISE_INVITE_JOIN(reader);			break;
        case PROTOCOL_TYPE.E_EXERCISE_INVITE_DENY:OnRecv_E_EXERCISE_INVITE_DENY(reader);			break;
        case PROTOCOL_TYPE.E_EXERCISE_INFO:       OnRecv_E_EXERCISE_INFO(reader);					break;
        case PROTOCOL_TYPE.E_VERSUS_CANCEL:       OnRecv_E_VERSUS_CANCEL(reader);					break;
		case PROTOCOL_TYPE.E_FRIEND_REQUEST:						OnRecv_E_FRIEND_REQUEST(reader);			break;
		case PROTOCOL_TYPE.A_FRIEND_REQUEST:						OnRecv_A_FRIEND_REQUEST(reader);			break;
		case PROTOCOL_TYPE.E_DAILY_MISSION_CHECK: OnRecv_E_DAILY_MISSION_CHECK(reader);	break;
		case PROTOCOL_TYPE.E_HOF_REWARD:          OnRecv_E_HOF_REWARD(reader);			break;
		case PROTOCOL_TYPE.E_SPACIAL_EVENT:       OnRecv_E_SPACIAL_EVENT(reader);			break;
		case PROTOCOL_TYPE.A_TUTORIAL_COMPLETE:   OnRecv_A_TUTORIAL_COMPLETE(reader);		break;
		case PROTOCOL_TYPE.A_AUCTION_WEEKLY_PRICE:OnRecv_A_AUCTION_WEEKLY_GRAPH(reader);		break;
		case PROTOCOL_TYPE.E_AUCTION_ITEM_SOLD:		OnRecv_E_AUCTION_ITEM_SOLD(reader);			break;
		case PROTOCOL_TYPE.A_TUTORIAL_USER_INFO:  OnRecv_A_TUTORIAL_USER_INFO(reader);			break;
        case PROTOCOL_TYPE.A_EVENT_POPUP_INFO:    OnRecv_A_EVENT_POPUP_INFO(reader);			break;
		case PROTOCOL_TYPE.A_AUCTION_BASEPRICE_EX:OnRecv_A_AUCTION_BASEPRICE_EX(reader);		break;
		case PROTOCOL_TYPE.A_SHOP_MISSION_LIST:   OnRecv_A_SHOP_MISSION_LIST(reader);			break;
		case PROTOCOL_TYPE.A_MISSION_PRODUCT_RECV:OnRecv_A_MISSION_PRODUCT_RECV(reader);		break;
		case PROTOCOL_TYPE.E_CLUB_JOIN_FINISH:    OnRecv_E_CLUB_JOIN_FINISH(reader);			break;
		case PROTOCOL_TYPE.A_CLUB_CONNECT:        OnRecv_A_CLUB_CONNECT(reader);				break;
		case PROTOCOL_TYPE.E_CLUB_EXPELLED:       OnRecv_E_CLUB_EXPELLED(reader);				break;
		case PROTOCOL_TYPE.E_CLUB_MISSION_CHECK:  OnRecv_E_CLUB_MISSION_CHECK(reader);		break;
		case PROTOCOL_TYPE.A_CLUB_BUFF_INFO: 	  OnRecv_A_CLUB_BUFF_INFO(reader);			break;
            
		default: 											OnRecv_UnknownProtocol(type, reader);		break;
		}
	}
	
    void OnRecv_E_FRIEND_REQUEST(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_FRIEND_REQUEST(reader);
    }

    void OnRecv_A_FRIEND_REQUEST(PacketRead reader)
    {
        FriendData newFriend = null;
        Net.Result result = Net.GProtocol.OnRecv_A_FRIEND_REQUEST(reader, out newFriend);

        switch (result.server)
        {
        case 0:
             //"912091" = "%s님에게 친구요청을 보냈습니다."
            MessageBoxUI.Open(MsgType.Ok,null,NotiType.Notification,null,Utility.GetStringFormat( 912091, newFriend.friendName )  );
            userBase.InitPrevExchange();
            break;
        case 1:
            //"961015" = "해당 유저를 찾을 수 없습니다."
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(961015));
            break;
        case 2:
            //"961016" = "친구는 최대 %d명까지 등록할 수 있습니다."
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(961016));
            break;
        case 3:
            //"961017" "자신은 추가할 수 없습니다."
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(961017));
            break;
        case 4:
            //"961018" = "이미 등록된 닉네임입니다."
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(961018));
            break;
        case 5:
            //"961019" = "%d회동안 %성공 못했습니다."
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(961019));
            break;
        case 6:
            //"961020" = "%d초 후에 다시 시도해주세요."
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(961020));
            break;
        case 7:
            //"961021" = "대상이 거절했습니다."
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(961021));
            break;
        case 8:
            //"961022" = "이미 등록된 친구입니다."
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(961022));
            break;
        case 9:
            //"961023" = "차단 당했습니다."
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(961023));
            break;
        default:
            Debug.LogErrorFormat("OnRecv_A_FRIEND_REQUEST Error : {0}", result.ToString() );
            break;
        }
    }
	void OnRecv_E_ACHIEVEMENT_CHECK(PacketRead reader)
	{
		Net.AchievementCheckInfo checkInfo = null;
		Net.GProtocol.OnRecv_E_ACHIEVEMENT_CHECK(reader, out checkInfo);
        userBase.InitPrevExchange();
	}
	bool OnRecv_E_PACKAGE_OPEN(PacketRead reader)
	{
		Net.ItemOpenInfo openInfo = null;
		Net.Result result = Net.GProtocol.OnRecv_E_PACKAGE_OPEN(reader, out openInfo);
		if (result.isOK && OnOpen_RandomItemOpenInfo(openInfo))
        {
            return true;
		}
        return false;
	}

	bool OnRecv_E_MONEYPACK_OPEN(PacketRead reader)
	{
		Net.ItemOpenInfo openInfo = null;
		Net.Result result = Net.GProtocol.OnRecv_E_MONEYPACK_OPEN(reader, out openInfo);
		if (result.isOK && OnOpen_RandomItemOpenInfo(openInfo))
        {
            return true;
		}
        return false;
	}
	void OnRecv_E_PIECEBOX_OPEN(PacketRead reader)
	{
		Net.ItemOpenInfo openInfo = null;
		if (Net.GProtocol.OnRecv_E_PIECEBOX_OPEN(reader, out openInfo).isOK)
			OnOpen_RandomItemOpenInfo(openInfo);
	}
    public void OnRecv_E_CARD_OPEN(PacketRead reader)
    {
        Net.CardOpenInfo openInfo = null;
        Net.Result result = Net.GProtocol.OnRecv_E_CARD_OPEN(reader, out openInfo);
        if (!result.isOK) 
        {
            Debug.LogErrorFormat("OnRecv_E_CARD_OPEN({0},{1}) is failed", openInfo.openItemID, openInfo.obtainCards.Count); 
            return; 
        }
        
        userBase.InitPrevExchange();

        EffectCardDraft.Open(openInfo.obtainCards);

        Utility.CheckNoticeMark_Enchant();
    }

	bool OnOpen_RandomItemOpenInfo(Net.ItemOpenInfo openInfo)
	{
		bool isNewInven = false;
		foreach (ItemUnitEx item in openInfo.obtainItems.items)
		{
			if (item.isValid && Net.GProtocol.IsCancelInvenNotice(item.itemData) == false)
			{
				isNewInven = true;
			}
		}

        userBase.InitPrevExchange();

		if (openInfo.remainPoint > 0)	userBase.Point_Change(openInfo.remainPoint); 
		if (openInfo.remainCash > 0)	userBase.Cash_Change(openInfo.remainCash);
        if (openInfo.remainMileage > 0) userBase.Mileage_Change(openInfo.remainMileage);

        ShopPopUp.Refresh_Mileage();

		MainTopUI.RefreshMyMoney();
		if (isNewInven)	{
			if (AppScene.sceneType == SceneType.MailBoxScene)
			{
				MailBoxScene mailboxScene = AppScene.scene as MailBoxScene;
				InventoryGroupScene inventoryScene = mailboxScene.sceneMgr.Find(MailBoxSubScene.Type.Inventory) as InventoryGroupScene;
				inventoryScene.RefreshInven();
			}
			else
			{
                Utility.CheckNoticeMark_Inventory(true);
			}
		}
		EffectItemOpen.Open(openInfo.openItemID, openInfo.obtainItems);
		return true;
	}
	void OnRecv_E_LOAD_GAMEINFO(PacketRead reader)
	{
		Net.GProtocol.OnRecv_E_LOAD_GAMEINFO(reader);
	}
	void OnRecv_E_LOAD_CARDINFO(PacketRead reader)
	{
		Net.GProtocol.OnRecv_E_LOAD_CARDINFO(reader);
	}
	void OnRecv_E_LOAD_ITEMINFO(PacketRead reader)
	{
		List<ItemTBLData> items = null;
		Net.GProtocol.OnRecv_E_LOAD_ITEMINFO(reader, ref items);
		foreach (ItemTBLData novelty in items)
		{
            userBase.InitPrevExchange();
		}
	}
	void OnRecv_E_LOAD_CLUBINFO(PacketRead reader)
	{
		Net.GProtocol.OnRecv_E_LOAD_CLUBINFO(reader);
	}
	void OnRecv_E_USER_LOGOUT(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_E_USER_LOGOUT(reader);
		string errorText = "-";
		switch (result.server)
		{
		case 0: errorText = Utility.GetString( 900924 );	break;
		case 1: errorText = Utility.GetString( 900925 );	break;
		case 2: errorText = Utility.GetString( 900926 );	break;
		case 3: 
			errorText = Utility.GetString( 900927 ); 
			if (Config.isSecurity) { Debug.LogError("[SECURITY] Hack Detect!"); }
			break;
		case 4: errorText = Utility.GetString( 900928 );		break;
		default: errorText = Utility.GetString( 900926 );	break;
		}
		MessageBoxUI.Open(MsgType.Ok, AppMaster.OnForceQuit, NotiType.Alert, null, errorText);
		AppScene.Load(SceneType.BreakScene, true);
	}
	void OnRecv_A_TEAMCARD_RECORD(PacketRead reader)
	{
        Net.PlayerRecordInfo statData = null;
        Net.Result result = Net.GProtocol.OnRecv_A_TEAMCARD_RECORD(reader, ref statData);
		if (result.isOK)
		{
            PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.record, statData);
		}
		else
		{
			//"924051" = "능력횟수 갱신에 실패했습니다(%d)."
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(900088), Utility.GetStringFormat(924051, result.ToString()));
		}
	}

    public static Net.Result OnSend_R_CARD_PRICE(int nPlayerUID,byte btEncahnt)
    {
        if (Packet.Lock(PROTOCOL_TYPE.R_CARD_PRICE) == false) return Net.Result.Locked;
        WaitingUI.Active(true, null);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(
            PROTOCOL_TYPE.R_CARD_PRICE,
            PACKET_ENCRYPT_TYPE.pET_NONE);

        writer.Serialize(nPlayerUID);
        writer.Serialize(btEncahnt);

        if (writer.SendPacketEx())
        {
            return Net.Result.OK;
        }
        return Net.Result.Failed;
    }

    public static Net.Result OnRecv_A_CARD_PRICE(PacketRead reader)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_CARD_PRICE);
        WaitingUI.Active(false, null);

        int nPlayerUID = reader.ReadInt32();
        byte btEncahnt = reader.ReadByte();
        long lPrice = reader.ReadInt64();

        Utility.RefreshPlayerPrice(nPlayerUID, btEncahnt, lPrice);

        if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI))
        {
            MainUI.GetUI<PlayerDetailBoxUI>(UI.PlayerDetailBoxUI).setInfo.mainPlayer.price = lPrice;
            PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Price);
        }

        return new Net.Result(0);
    }

    public bool OnRecv_A_TEAMCARD_UPDATE_STAT(PacketRead reader)
	{
        Net.PlayerStatResultInfo resultInfo = null;
		Net.Result result = Net.GProtocol.OnRecv_A_TEAMCARD_UPDATE_STAT(reader, ref resultInfo);
		if (result.isOK)
		{
            PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Ability, resultInfo.player);
            RefreshUI.Action(RefreshType.Player_Growth);
			return true;
		}

		switch (result.server)
		{
		case 1: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 924012, 924013);	break;
		case 2: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 924012, 924014);	break;
		default: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(924012), Utility.GetStringFormat(924015, result.ToString()));	break;
		}
        return false;
	}

	public bool OnRecv_A_TEAMCARD_RESET_STAT(PacketRead reader)
	{
        Net.PlayerStatResultInfo resultInfo = null;
		Net.Result result = Net.GProtocol.OnRecv_A_TEAMCARD_RESET_STAT(reader, ref resultInfo);
		if (result.isOK)
		{
			MainTopUI.RefreshMyMoney();
            PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Ability, resultInfo.player);
			return true;
		}

		switch (result.server)
		{
		case 1: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 924012, 924013);	break;
		case 2: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 924012, 924014);	break;
		default: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(924012), Utility.GetStringFormat(924015, result.ToString()));	break;
		}
        return false;
	}
    public bool OnRecv_A_TEAMCARD_USE_EXPITEM(PacketRead reader)
	{
        Net.PlayerExpResultInfo resultInfo = null;
		Net.Result result = Net.GProtocol.OnRecv_A_TEAMCARD_USE_EXPITEM(reader, ref resultInfo);
        if (result.isOK)
        {
            for (int j = 0; j < resultInfo.useItems.Count; j++)
            {
                Net.UseItemInfo useItem = resultInfo.useItems[j];
            
                userBase.InitPrevExchange();
            }

            PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Exp, resultInfo.player);
            RefreshUI.Action(RefreshType.Player_Exp);
			return true;
		}

		switch (result.server)
		{
		case 1:  MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 924012, 924018 ); break;
		case 2:  MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 924012, 924019 ); break;
		default: MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(924012), Utility.GetStringFormat(924020, result.ToString()) );	break;
		}
        return false;
	}
    public void OnSend_R_TEAMCARD_RELEASE(List<int> uIDs)
    {
        tempRelUIDs = uIDs;
        if (uIDs != null && 0 < uIDs.Count)
        {
            long releaseCash = 0;
            foreach (int uID in uIDs)
            {
                PlayerBase player = Singleton<CardManager>.Inst.FindCard(uID);
                if (player == null)
                {
                    MessageUI.Active(Utility.GetStringFormat(929226, uID), -1f, true);
                    return;
                }

                if (player.isRentalCard)
                {
                    continue;
                }

                ManageReleaseData release = ManageReleaseTBL.GetData(player.cardKind, player.playerEnchant, player.overall);
                if (release == null)
                {
                    MessageUI.Active(Utility.GetStringFormat(929227, player.cardKind, player.playerEnchant, player.overall), -1f, true);
                    return;
                }

                releaseCash += release.releaseReturn;
            }

            PlayerBase frontPlayer = Singleton<CardManager>.Inst.FindCard(uIDs[0]);
            string strContents = string.Empty;
            if (1 < uIDs.Count)
            {
                strContents = string.Format(Utility.GetString(929225), Card.Utility.GetYearText(frontPlayer.playerData), frontPlayer.name, uIDs.Count - 1);
            }
            else
            {
                strContents = string.Format(Utility.GetString(929224), Card.Utility.GetYearText(frontPlayer.playerData), frontPlayer.name);
            }

            MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(OnMsgPlayerRelease), NotiType.Notification, string.Empty, strContents, string.Empty, string.Empty, -1L, releaseCash);
        }
        else
        {
            MessageUI.Active(Utility.GetStringFormat(929226, "--"), -1f, true);
        }
    }
    public Net.Result OnRecv_A_TEAMCARD_RELEASE(PacketRead reader, ref List<PlayerBase> players)
    {
        Net.Result ret = Net.GProtocol.OnRecv_A_TEAMCARD_RELEASE(reader, ref players);
        if (ret.isClientOK)
        {
            if (players != null && 0 < players.Count)
            {
                PlayerBase frontPlayer = players[0];
                string strNotice = string.Empty;
                if (1 < players.Count)
                {
                    strNotice = Utility.GetStringFormat(929228, Card.Utility.GetYearText(frontPlayer.playerData), frontPlayer.name, players.Count - 1);
                }
                else
                {
                    strNotice = Utility.GetStringFormat(929229, Card.Utility.GetYearText(frontPlayer.playerData), frontPlayer.name);
                }

                MessageUI.Active(strNotice, -1f, true);
            }

            Utility.CheckNoticeMark_Enchant();
        }
        MainTopUI.RefreshMyMoney();
        return ret;
    }
    static List<int> tempRelUIDs;
    void OnMsgPlayerRelease(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            Net.GProtocol.OnSend_R_TEAMCARD_RELEASE(tempRelUIDs);
            tempRelUIDs = null;
        }
    }

    public static void OnSend_R_TEAMCARD_RECHARTER(List<int> uIDs)
    {
        Net.GProtocol.OnSend_R_TEAMCARD_RECHARTER(uIDs);
    }
    void OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader)
    {
        Net.RecharterResultInfo resultInfo = null;
        Net.Result result = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_RECHARTER(reader, ref resultInfo);
        if (result.isOK)
        {
            MainTopUI.RefreshMyMoney();

            MessageUI.Active(912054, 1.5f, true);
        }
        else
        {
            MessageUI.Active(string.Format(Utility.GetString(925253), result), 1.5f, true);
        }
    }
    public Net.Result OnRecv_A_TEAMCARD_RECHARTER(PacketRead reader, ref Net.RecharterResultInfo resultInfo)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_TEAMCARD_RECHARTER(reader, ref resultInfo);
        if (result.isOK)
        {
            for (int i = 0, max = resultInfo.lstResult.Count; i < max; i++)
            {
                Net.RecharterResultInfo.PlayerInfo playerInfo = resultInfo.lstResult[i];
            }

            RefreshUI.Action(RefreshType.Player_Recharter);
        }
        return result;
    }


    void OnRecv_A_TEAMCARD_SKILL_REGRANT(PacketRead reader)
    {
        Net.PlayerSkillResultInfo resultInfo = null;
        Net.Result result = Singleton<DataGlobalProtocol>.Inst.OnRecv_A_TEAMCARD_SKILL_REGRANT(reader, ref resultInfo);
        if (result.isOK)
        {
        }
        else
        {
            MessageUI.Active(string.Format(Utility.GetString(925252), result), 1.5f, true);
        }
    }
    public Net.Result OnRecv_A_TEAMCARD_SKILL_REGRANT(PacketRead reader, ref Net.PlayerSkillResultInfo resultInfo )
    {
        Net.Result result = Net.GProtocol.OnRecv_A_TEAMCARD_SKILL_REGRANT(reader, ref resultInfo);
        if (result.isOK)
        {
            MessageUI.Active(925251, 1.5f, true);
            
            if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI) )
            {
                PlayerDetailBoxUI.Adjust();
            }
        }
        MainTopUI.RefreshMyMoney();
        return result;
    }

    #region Auction
    public void OnSend_R_AUCTION_WEEKLY_GRAPH(int nPlayerUID,byte btEnchant)
    {
        Net.GProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(nPlayerUID, btEnchant);
    }

    bool OnRecv_A_AUCTION_WEEKLY_GRAPH(PacketRead reader)
    {
        Auction.WeeklyPrice weeklyPriceInfo = null;
        Net.Result result = Net.GProtocol.OnRecv_A_AUCTION_WEEKLY_PRICE(reader, out weeklyPriceInfo);
        switch ( result.server )
        {
        case 0:		// 성공
            {
                if (MainUI.IsActiveUI(UI.PlayerDetailBoxUI))
                {
                    PlayerDetailBoxUI.Refresh(PlayerDetailBoxUI.eRefreshType.Auction, weeklyPriceInfo);
                }
                if (MainUI.IsActiveUI(UI.AuctionLineupViewBox))
                {
                    AuctionLineupViewBoxUI.RefreshWeeklyAuctionPrice(weeklyPriceInfo);
                }
            }
            break;
        case 1:		// 실패 - 선수를 못찾음
        case 2:		// 실패 - 유효하지 않은 강화단계
            break;
        }
        return true;
    }
    #endregion


    #region Notice

    public void OnRecv_E_CONTENTS_NOTI(PacketRead reader)
    {
        byte btKind = reader.ReadByte();
        byte btCheck = reader.ReadByte();

        Utility.SetNoticeMarkData((NoticeType)btKind, btCheck);
    }

    public void OnRecv_E_CONTENTS_NOTI_EX(PacketRead reader)
    {
        //0:클럽마크 / 1:이벤트 / 3:일일 미션 / 5:메일함 / 6: 월정액 / 클럽 마크 이벤트
        byte btMaxCount = reader.ReadByte();
        for (byte i = 0; i < btMaxCount; i++)
        {
            byte btKind = reader.ReadByte();
            int iNoticeCount = reader.ReadInt16();
            Utility.SetNoticeMarkData((NoticeType)btKind, iNoticeCount);
        }
    }

    public void OnRecv_E_AUCTION_ITEM_SOLD(PacketRead reader)
    {
        long finalPrice = 0;
        Net.Result result = Net.GProtocol.OnRecv_E_AUCTION_ITEM_SOLD(reader, out finalPrice);
        if (result.isOK)
        {
            Utility.CheckNoticeMark_Auction(1);
        }
        else
        {
            Debug.LogWarning("DataGlobal : OnRecv_E_AUCTION_ITEM_SOLD is not found !!");
        }
    }
    #endregion

    void OnRecv_E_COMEBACK_MISSION_CHECK(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_E_COMEBACK_MISSION_CHECK(reader);
        if (result.isOK)
        {
            ++userBase.newDailyData.mission_ClearCount;

            int term = userBase.newDailyData.term;
            int mission = userBase.newDailyData.mission_Current;
            int userCase = userBase.newDailyData.userCase;
            var missionInfo = Singleton<NewDailyMissionTBL>.Inst.GetData(term, userCase, mission);
            if(missionInfo != null)
            {
                Singleton<MissionNoticeManager>.Inst.Add(Utility.GetString(missionInfo.szMission_Name));
            }
        }
    }


    #region SceneUI

    public bool OnSend_R_USER_LINEUP(int userIndex, byte userDivision)
    {
        Net.Result result = Net.GProtocol.OnSend_R_USER_LINEUP(userIndex, userDivision);
        if (result.isOK)
        {
            return true;
        }
        return false;
    }
    
    public bool OnRecv_A_USER_LINEUP(PacketRead reader)
    {
        UserTeamInfo teamInfo = null;
        Net.Result result = Net.GProtocol.OnRecv_A_USER_LINEUP(reader, ref teamInfo);
        if (result.isOK)
        {
            UserLineupViewBoxUI userLineup = UserLineupViewBoxUI.Open();
            if (userLineup != null)
            {
                userLineup.ApplyLineup(1, teamInfo.rosterInfo, teamInfo.vsRankInfo);
                userLineup.SetActiveByFriendButton();
            }

            return true;
        }
        return false;
    }

    #endregion


    void OnRecv_A_TUTORIAL_USER_INFO(PacketRead reader)
    {
        Net.GProtocol.OnRecv_A_TUTORIAL_USER_INFO(reader);
    }

    void OnRecv_A_EVENT_POPUP_INFO(PacketRead reader)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_EVENT_POPUP_INFO);
        WaitingUI.Active(false, null);

        EventPopupList eventList = new EventPopupList();
        eventList.isupcomming = reader.ReadByte();
        int count = reader.ReadByte();

        for (int i = 0; i < count; ++i)
        {
            eventList.BuildEventPopup(reader);
        }

        EventPopupUI.Open(eventList);
    }
    #region DefaultPrice
    public void OnSend_R_AUCTION_BASEPRICE_EX(List<PriceKey> lstReq)
    {
        if (!Singleton<PlayerPriceManager>.Inst.Checking(ref lstReq))
        {
            Net.GProtocol.OnSend_R_AUCTION_BASEPRICE_EX(lstReq);
        }
        else
        {
            OnRecv_A_AUCTION_BASEPRICE_EX(null);
        }
    }
    public bool OnRecv_A_AUCTION_BASEPRICE_EX(PacketRead reader)
    {
        Net.Result result = Net.Result.OK;
        if (reader != null)
        {
            result = Net.GProtocol.OnRecv_A_AUCTION_BASEPRICE_EX(reader);
        }
        RefreshUI.Action(RefreshType.Auction_Price);

        return true;
    }
    #endregion

    public void OnCServerConnectResult(NetworkResult result)
    {
        if (!result.bResult)	// 접속 결과 실패 
        {
            Debug.LogError("##Network connect failed!!");
            MessageUI.Active(912104, -1f, true);
            AppScene.Load(SceneType.MainMenuScene, true);
            return;
        }

        Net.GProtocol.OnSend_R_CLUB_USERJOIN(Singleton<ServiceModule>.Inst.GetPID(), BuildConfig.VersionName, (byte)BuildConfig.buildMarket, Singleton<ClubManager>.Inst.clubBase.clubKey);
    }
    
    public void OnRecv_E_CLUB_JOIN_FINISH(PacketRead reader)
    {
        int joinRet = 0;
        var result = Net.GProtocol.OnRecv_E_CLUB_JOIN_FINISH(reader, out joinRet);
        if( result.server == 0 || result.server == 10 )
        {
            MainTopUI.RefreshClubInfo();
            Net.GProtocol.OnSend_R_CLUB_CONNECT();
        }
    }
    
    public void OnRecv_E_CLUB_EXPELLED(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_E_CLUB_EXPELLED(reader);
        if(result.isOK)
        {
            MainTopUI.RefreshClubInfo();
        }
    }
    
    public void OnRecv_E_CLUB_MISSION_CHECK(PacketRead reader)
    {
        int missionID = 0;
        var result = Net.GProtocol.OnRecv_E_CLUB_MISSION_CHECK(reader, ref missionID);
        var retCode = result.server;
        switch( retCode )
        {
        case 0:
            {
                var tempMissionData = MissionClubDailyTBL.GetData(missionID);
                if (tempMissionData != null)
                {
                    Singleton<MissionNoticeManager>.Inst.Add(Utility.GetString(tempMissionData.name));
                }
                else
                {
                    var weeklyMissionData = MissionClubWeeklyTBL.GetData(missionID);
                    if(weeklyMissionData != null)
                    {
                        Singleton<MissionNoticeManager>.Inst.Add(Utility.GetString(weeklyMissionData.defaultData.name));
                    }
                }
            }
            break;
        default:
            {
                MessageUI.Active(String.Format("알 수 없는 문제가 발생했습니다\nErrorUID: {0}", missionID), -1f, true);
            }
            break;
        }
    }
    
    public void OnSend_R_CLUB_BUFF_INFO()
    {
        Net.GProtocol.OnSend_R_CLUB_BUFF_INFO();
    }
    
    void OnRecv_A_CLUB_BUFF_INFO(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_CLUB_BUFF_INFO(reader);
        switch (result.server)
        {
        case 0:
            {
                ClubBuffBoxUI.Refresh();
            }
            break;
        case 1:
            {
                // 시스템 점검임
                ClubBuffBoxUI.Close();
                MessageUI.Active(970070, -1f, true);
            }
            break;
        default:
            {
                //미발견함
                ClubBuffBoxUI.Close();
                MessageUI.Active(970093, result.server, true);
            }
            break;
        }
    }


	#region ClubConnect
	
	void OnRecv_A_CLUB_CONNECT( PacketRead reader )
	{
		var result = Net.GProtocol.OnRecv_A_CLUB_CONNECT( reader );

		if ( result.isOK )
		{
			Singleton<NetworkManager>.Inst.ConnectToServerEx(OnCServerConnectResult, SERVER_TYPE.CSERVER);
			Singleton<NetworkManager>.Inst.CallBackRecvCx(GlobalProtocol.OnRecvMessageCX);
			Singleton<ClubNoticeManager>.Inst.Add(Utility.GetString(971028));
		}
	}
	#endregion ClubConnect


    // Type Ax
    #region Ax packet
    public void OnRecvMessageAx(PROTOCOL_TYPE_AX type, PacketRead reader)
    {
#if TESTNET
Debug.LogWarning("##Network : " + type.ToString());
#endif
        switch (type)
        {
        default: OnRecv_UnknownProtocolAx(type); break;
        }
    }
    void OnRecv_UnknownProtocolAx(PROTOCOL_TYPE_AX type)
    {
        Debug.LogErrorFormat("Unknown protocol ax receive!!! : {0}", type.ToString());
    }
    #endregion


    public void OnRecvMessageCx(PROTOCOL_TYPE_CX type, PacketRead reader)
    {
#if TESTNET
Debug.LogWarning("##Network : " + type.ToString());
#endif
        switch (type)
        {
        case PROTOCOL_TYPE_CX.A_CLUB_USERJOIN:        OnRecv_A_CLUB_USERJOIN(reader);       break;
        case PROTOCOL_TYPE_CX.E_CLUB_NEWSFEED:        OnRecv_E_CLUB_NEWSFEED(reader);       break;
        case PROTOCOL_TYPE_CX.E_CLUB_LEVEL_UP:        OnRecv_E_CLUB_LEVEL_UP(reader);       break;
        case PROTOCOL_TYPE_CX.E_CLUB_REDBEAN_UPDATE:  OnRecv_E_CLUB_REDBEAN_UPDATE(reader); break;
        case PROTOCOL_TYPE_CX.E_CLUB_BUFF_CHANGE:     OnRecv_E_CLUB_BUFF_CHANGE(reader);    break;
        case PROTOCOL_TYPE_CX.A_CLUB_COMMUNITY_INFO:  OnRecv_A_CLUB_COMMUNITY_INFO(reader); break;
        case PROTOCOL_TYPE_CX.A_CLUB_NEWSFEED_INFO:   OnRecv_A_CLUB_NEWSFEED_INFO(reader);  break;
        case PROTOCOL_TYPE_CX.A_CLUB_REGIST_NOTICE:   OnRecv_A_CLUB_REGIST_NOTICE(reader);  break;
        case PROTOCOL_TYPE_CX.E_CLUB_NOTICE:          OnRecv_E_CLUB_NOTICE(reader);         break;
        case PROTOCOL_TYPE_CX.E_CLUB_NEW_MEMBERJOIN:  Net.GProtocol.OnRecv_E_CLUB_NEW_MEMBERJOIN(reader);     ClubInterface.RefreshMainScene(); break;
        case PROTOCOL_TYPE_CX.E_CLUB_OTHER_MEMBER_EXPEL: Net.GProtocol.OnRecv_E_CLUB_OTHER_MEMBER_EXPEL(reader); ClubInterface.RefreshMainScene(); break;
        default:                                                        OnRecv_UnknownProtocolCx(type);       break;
        }
    }
    void OnRecv_UnknownProtocolCx(PROTOCOL_TYPE_CX type)
    {
        Debug.LogErrorFormat("Unknown protocol cx receive!!! : {0}", type.ToString());
    }
    
    void OnRecv_A_CLUB_USERJOIN(PacketRead reader)
    {
        Net.GProtocol.OnRecv_A_CLUB_USERJOIN(reader);
    }
    
    void OnRecv_E_CLUB_NEWSFEED(PacketRead reader)
    {
        Club.NewsFeeds.Feed news = null;
        Net.GProtocol.OnRecv_E_CLUB_NEWSFEED(reader, out news);
        Singleton<ClubNoticeManager>.Inst.Add(news.GetColorString());
        RefreshUI.Action(RefreshType.Club_NewsFeed);
    }
    
    void OnRecv_E_CLUB_LEVEL_UP(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_CLUB_LEVEL_UP(reader);
        ClubInterface.RefreshMainScene();
    }

    // 클럽 커뮤니티 : 공지와 뉴스피드의 답은 열린 커뮤니티 창을 새로 그린다.
    void OnRecv_A_CLUB_COMMUNITY_INFO(PacketRead reader)
    {
        Net.GProtocol.OnRecv_A_CLUB_COMMUNITY_INFO(reader);
        RefreshUI.Action(RefreshType.Club_Notice);
    }

    // 1 : 마지막 쪽
    void OnRecv_A_CLUB_NEWSFEED_INFO(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_NEWSFEED_INFO(reader);
        ClubCommunityBoxUI.SetInfo info = ClubCommunityBoxUI.GetSetInfo();
        if (info != null) info.isLastPage = (result.server == 1);
        RefreshUI.Action(RefreshType.Club_NewsFeed);
    }

    // 쓴 공지는 E_CLUB_NOTICE 로 온다; 거절 (권한, 길이) 은 코드와 함께 알린다.
    void OnRecv_A_CLUB_REGIST_NOTICE(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_A_CLUB_REGIST_NOTICE(reader);
        if (!result.isOK)
            MessageUI.Active(String.Format("{0} ({1})", Utility.GetString(970093), result.server), -1f, true);
    }

    void OnRecv_E_CLUB_NOTICE(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_CLUB_NOTICE(reader);
        RefreshUI.Action(RefreshType.Club_Notice);
    }
    
    void OnRecv_E_CLUB_REDBEAN_UPDATE(PacketRead reader)
    {
        byte kind = reader.ReadByte();
        int count = reader.ReadInt16();
        Utility.SetNoticeMarkData((ClubNoticeType)kind, count);
    }
    
    void OnRecv_E_CLUB_BUFF_CHANGE(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_CLUB_BUFF_CHANGE(reader);
        ClubInterface.RefreshMainScene();
    }


    #region Store
    public void OnSend_R_SHOP_LIST(GoodsCategory category)
    {
		Net.GProtocol.OnSend_R_SHOP_LIST(category);
    }
    void OnRecv_A_SHOP_LIST(PacketRead reader)
    {
		Net.GProtocol.OnRecv_A_SHOP_LIST(reader);
        
		if (ShopPopUp.IsOpenShopBySceneType())
		{
            RefreshUI.Action(RefreshType.Shop_ReqeustList);
        }

        RefreshUI.Action(RefreshType.Club_ShopRefresh);
  	}

	public void OnSend_R_SHOP_MONTHLY_LIST()
	{
		Net.GProtocol.OnSend_R_SHOP_MONTHLY_LIST();
	}
	public void OnRecv_A_SHOP_MONTHLY_LIST(PacketRead reader)
	{
		byte existPass = 0;
		Net.Result result = Net.GProtocol.OnRecv_A_SHOP_MONTHLY_LIST(reader, ref existPass);
		if (result.isOK)
		{
			if (1 <= existPass)
			{
				MonthlyPassBoxUI.Open();
			}
			else
			{
				MessageUI.Active(936390, -1f, true);
			}
		}
	}

    public void OnSend_R_SHOP_SPACIAL_LIST()
    {
        Net.GProtocol.OnSend_R_SHOP_SPACIAL_LIST();
    }
    public void OnRecv_A_SHOP_SPACIAL_LIST(PacketRead reader)
    {
        byte data = 0;
        Net.Result result = Net.GProtocol.OnRecv_A_SHOP_SPACIAL_LIST(reader, ref data);
        if (result.isOK)
        {
            if (1 <= data)
            {
                SpacialProductUI.Open();
            }
            else
            {
                MessageUI.Active(936390, -1f, true);
            }
        }
    }

	public void OnSend_R_SHOP_COMEBACK_LIST()
	{
		Net.GProtocol.OnSend_R_SHOP_COMEBACK_LIST();
	}
	public void OnRecv_A_SHOP_COMEBACK_LIST(PacketRead reader)
	{
		var result = Net.GProtocol.OnRecv_A_SHOP_COMEBACK_LIST(reader);
		switch (result.server)
		{
		case  0: 
            {
                if (userBase.newDailyData.userCase == 1)
                {
                    NewUserPakageBoxUI.Open();
                }
                else if (userBase.newDailyData.userCase == 2)
                {
                    ReturnUserPakageBoxUI.Open();
                }
            }
            break;
		case  1:	MessageUI.Active(936379, -1f, true);	break; // "가져올 복귀유저 패키지 상품이 없습니다."
		}
	}

    public void OnSend_R_SHOP_BUY(int goodsID, int slotIndex, byte[] option = null)
    {
        Net.GProtocol.OnSend_R_SHOP_BUY(goodsID, slotIndex, option);
    }

    void OnRecv_A_SHOP_BUY(PacketRead reader)
    {
        Net.GoodsBuyData buyInfo = null;
        Net.Result result = Net.GProtocol.OnRecv_A_SHOP_BUY(reader, out buyInfo);
        switch(result.server)
        {
        case 0:/// 성공
            {
                if (Singleton<MissionPackageManager>.Inst.GetMissionPackageDataByUID(buyInfo.itemUID) != null)
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936412 );
                    MissionPackagePurchaseBoxUI.Close();
					if( GameCommonTBL.GetData( GameCommonData.SHOPDIRECT_ON_OFF ) == 1)
					{
						OnSend_R_SHOP_MISSION_LIST();
					}
                }
                else
                {
                    ItemTBLData data = ItemTBL.GetData(buyInfo.itemUID);

                    if( data == null)
                        return;

                    if (IsMessageDisplay(buyInfo.itemUID, buyInfo.itemInvenUID) == true)
                        MessageUI.Active(String.Format(Utility.GetString(936332), Utility.GetString(data.itemName)), 1.5f, true); //문자열 삽입
                    
                    if( data.effectCategory == ITEM_EFFECT_CATEGORY.GameMoney)
                        MessageUI.Active(String.Format(Utility.GetString(936332), Utility.GetString(data.itemName)), 1.5f, true); //문자열 삽입
                    
                    if( data.effectCategory == ITEM_EFFECT_CATEGORY.Cash)
                        MessageUI.Active(String.Format(Utility.GetString(936332), Utility.GetString(data.itemName)), 1.5f, true); //문자열 삽입
                        
                    if( data.effectCategory == ITEM_EFFECT_CATEGORY.Mileage)
						MessageUI.Active(String.Format(Utility.GetString(936332), Utility.GetString(data.itemName)), 1.5f, true); //문자열 삽입

                    ShopOptionProductBoxUI.Close();
                }

                RefreshMoney(buyInfo.remainCash, buyInfo.remainPoint, buyInfo.remainMileage);

                // 이벤트 구매했을 경우 Active 해제시킨다
                ShopPopUp.Refresh_Mileage();
                ShopPopUp.Check_EventGoods(buyInfo.goodsID);
                ShopPopUp.Check_ChainGoods(buyInfo.goodsID);
            }
            break;
        case 1:/// 실패 - 재화 부족
            MessageUI.Active(936344, 1.5f);
            break;
        case 2:/// 실패 - 마일리지 부족
            MessageUI.Active(936345, 1.5f);
            break;
        case 3:/// 실패 - 미분배 아이템 인벤토리 잠김
            RefreshMoney(buyInfo.remainCash, buyInfo.remainPoint, buyInfo.remainMileage);
            ShopPopUp.Refresh_Mileage();
            Singleton<NetworkManager>.Inst.SendMessage(MessageDelay, 2f);
            break;
        case 4:	// 성공 - 재화 일부 발행 실패, 클라이언트 혜택 처리(재접속만 요구함), ttype(0:아이템구매 1:마일리지교환)
            RefreshMoney(buyInfo.remainCash, buyInfo.remainPoint, buyInfo.remainMileage);
            ShopPopUp.Refresh_Mileage();
            ShopPopUp.Check_EventGoods(buyInfo.goodsID);

            MessageUI.Active(936346, 1.5f);
            break;
        case 5:/// 실패 - DB 오류
            MessageUI.Active(936347, 2f, true);
            break;
        case 6:/// 실패 - 아이템(상품) 구성 오류
            MessageUI.Active(936348, 2f, true);
            break;
        case 7:	//(클라에러) 상품 크기 오류
   			MessageUI.Active(970055, -1f, true);
            break;
        case 8:	//(클라에러) 클럽 미가입
   			MessageUI.Active(970208, -1f, true);
            break;
		case 10: // 인벤토리 공간 부족 확장
			MessageBoxUI.Open(MsgType.OkCancel, Manage.App.CallBackMsg.OnExtendPlayerInven, NotiType.Question, null, Utility.GetString(981025));
			break;
        case 13: //이벤트 판매 기간 초과
            MessageUI.Active(936457, -1f, true);
            break;
        default:/// 실패
            Debug.LogError("OnRecv_A_SHOP_BUY Error : " + result);
            break;
        }
    }

    //MessageUI가 바로 뜨고 상점에서 돈이 감소하는 걸 시각적으로 보여주기 위한 딜레이
    void MessageDelay()
    {
        MessageUI.Active(936349, 1.5f);
    }


    bool IsMessageDisplay(int nItemUID, int nItemInvenUID)
    {
        ItemTBLData itemData = ItemTBL.GetData(nItemUID);
        if (itemData != null)
        {
            if (itemData.effectCategory == ITEM_EFFECT_CATEGORY.HomerunTicket || itemData.effectCategory == ITEM_EFFECT_CATEGORY.VersusTicket)
            {
                return true;
            }

            if (nItemInvenUID == 0)
                return false;
            else
                return true;
        }

        return false;
    }

	void RefreshMoney(long nRemainCash = -1, long nRemainPoint = -1, long nRemainMileage = -1)
	{
		userBase.InitPrevExchange();

		if (-1 != nRemainCash)
			userBase.Cash_Change(nRemainCash);
		if (-1 != nRemainPoint)
			userBase.Point_Change(nRemainPoint);
		if (-1 != nRemainMileage)
			userBase.Mileage_Change(nRemainMileage);

		MainTopUI.RefreshMyMoney();
	}
    #endregion
    void OnRecv_E_BROADCAST_MESSAGE(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_BROADCAST_MESSAGE(reader);
    }
    void OnRecv_E_NOTICE(PacketRead reader)
    {
        Net.GProtocol.OnRecv_E_NOTICE(reader);
    }

    #region Chain
    public void OnSend_N_SHOP_CHAIN_LIST()
    {
        Net.GProtocol.OnSend_N_SHOP_CHAIN_LIST();
    }
    void OnRecv_E_SHOP_CHAIN_LIST(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_E_SHOP_CHAIN_LIST(reader);
        switch (result.server)
        {
        case 0:
            switch (result.client)
            {
            case 0:
                ChainGoodsBoxUI.Open();
                break;
            case 1001:
                ChainGoodsListEmpty();
                break;
            case 1002:
                ChainGoodsAllPuchased();
                break;
            }
            break;
        case 1:
            ChainGoodsListEmpty();
            break;
        }
    }

    void ChainGoodsListEmpty()
    {
        if (!ChainGoodsBoxUI.isCheckTodayDisable)
        {
            MessageUI.Active(Utility.GetString(936359), -1f, true);
        }
    }
    void ChainGoodsAllPuchased()
    {
        if (ChainGoodsBoxUI.isCheckTodayDisable)
        {
            Singleton<GoodsManager>.Inst.RemoveGoods(GoodsCategory.Chain);
        }
        else
        {
            ChainGoodsBoxUI.Open();
        }
    }
    #endregion

	void OnRecv_A_ROSTER_PURCHASE(PacketRead reader)
	{
		byte rosterSlotCount = 0;
        Net.Result result = Net.GProtocol.OnRecv_A_ROSTER_PURCHASE(reader, ref rosterSlotCount);
		if (result.server == 0 )
		{
			MainTopUI.RefreshMyMoney();
			MessageUI.Active(Utility.GetString(925250), 1.5f, true);
		}
        
	}

	void OnRecv_E_DAILY_MISSION_CHECK(PacketRead reader)
	{
		int missionIndex = 0;
		Net.Result result = Net.GProtocol.OnRecv_E_DAILY_MISSION_CHECK(reader, ref missionIndex);
		if (result.isOK)
		{
			MissionDailyTBLData data = MissionDailyTBL.GetData(missionIndex);
			if( data != null ) 
			{
				userBase.InitPrevExchange();
                Singleton<MissionNoticeManager>.Inst.Add(Utility.GetString(data.szMission_Name));
            }
		}
	}

	// 명예의 전당 주간 보상: 알림 표시, 명예의 전당을 보고 있으면 보상 창.
	void OnRecv_E_HOF_REWARD(PacketRead reader)
	{
		List<HallofFameRankingData> ranks = null;
		MissionScene scene = AppScene.scene as MissionScene;
		if (Net.GProtocol.OnRecv_E_HOF_REWARD(reader, ref ranks).isOK && scene != null && scene.current is HallofFame)
			((HallofFame)scene.current).RecvReward(ranks.Count, ranks);
	}

    void OnRecv_E_DAILY_UPDATE(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_E_DAILY_UPDATE(reader);
        if (AppScene.sceneType == SceneType.MainMenuScene)
        {
            MainMenuScene mainMenuScene = AppScene.scene as MainMenuScene;
            if(mainMenuScene != null)
            {
                mainMenuScene.Adjust_NewUserUI();
            }
         
            if (Singleton<UserBase>.Inst.newDailyData.CheckNewDailyPopup())
            {
                DailyCheckBox.Open(DailyCheckBoxTapType.NewDailyCheck);
            }
        }

    }

    void OnRecv_E_SPACIAL_EVENT(PacketRead reader)
    {
        Net.Result result = Net.GProtocol.OnRecv_E_SPACIAL_EVENT(reader);
        if (AppScene.sceneType == SceneType.MainMenuScene)
        {
            BannerSpacialData BannerSpacial = null;
            Singleton<BannerManager>.Inst.GetSpacialBannerData(out BannerSpacial);

            MainTopUI.ApplySpacialShop(BannerSpacial);
        }
    }

    #region Tutorial

    public static void OnSend_R_TUTORIAL_COMPLETE(int index)
    {
        Net.GProtocol.OnSend_R_TUTORIAL_COMPLETE((byte)index);
    }

    public static void OnRecv_A_TUTORIAL_COMPLETE(PacketRead reader)
    {
		Net.Result result = Net.GProtocol.OnRecv_A_TUTORIAL_COMPLETE(reader);
    	if (result.isOK)
    	{
    	}
        else
        {
            MessageUI.Active( 992003, -1f, true);
        }
        TutorialUI tutorialUI = MainUI.GetUI<TutorialUI>(UI.TutorialUI);
        if (tutorialUI != null)
            tutorialUI.OnReceiveComplete();
    }
    #endregion
    public bool OnSend_R_GET_TEAMNAME_BY_PID(string pid)
    {
        if (Packet.Lock(PROTOCOL_TYPE.R_GET_TEAMNAME_BY_PID) == false)
            return false;

        WaitingUI.Active(true, null);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(
            PROTOCOL_TYPE.R_GET_TEAMNAME_BY_PID,
            PACKET_ENCRYPT_TYPE.pET_NONE);

        writer.Serialize(pid);

        return writer.SendPacketEx();
    }
	public void OnSend_R_SHOP_MISSION_LIST()
	{
		Net.GProtocol.OnSend_R_SHOP_MISSION_LIST();
	}

	void OnRecv_A_SHOP_MISSION_LIST(PacketRead reader)
	{
		Net.Result result = Net.GProtocol.OnRecv_A_SHOP_MISSION_LIST(reader);
		if (result.isOK)
		{
            MissionPackageBoxUI.Open();
		}
	}

	public void OnSend_R_MISSION_PRODUCT_RECV(int missionProductUID, byte recvIndex)
	{
		Net.GProtocol.OnSend_R_MISSION_PRODUCT_RECV(missionProductUID, recvIndex);

	}

	void OnRecv_A_MISSION_PRODUCT_RECV(PacketRead reader)
	{
        PackagePurchaseData data = new PackagePurchaseData();

		Net.Result result = Net.GProtocol.OnRecv_A_MISSION_PRODUCT_RECV(reader, ref data);

		switch (result.server)
		{
		case 0: // 성공
			{
				ShopDirectListData tbl = Singleton<ShopDirectListTBL>.Inst.GetMissionListData( data.nMissionProductUID, data.btCurrentRecvCount );

				if( tbl == null ) return;
                MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, tbl.missionRewardItemID, tbl.missionRewardItemCount, MsgType.Ok, null, NotiType.Notification, null, Utility.GetString(936413));

				MissionPackageData missionData = Singleton<MissionPackageManager>.Inst.GetMissionPackageDataByUID(data.nMissionProductUID );
				if (missionData == null)
					return;

				if (missionData.isCompletedMission)
				{
					OnSend_R_SHOP_MISSION_LIST();
				}
				else
				{
					MissionPackageBoxUI.RefreshUI(data.nMissionProductUID, data.btCurrentRecvCount);
				}
				userBase.InitPrevExchange();
			}
			break;
		case 1: // 실패 - 보상아이템에 대한 자원 부족
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(936403), Utility.GetStringFormat(936399, result));
			break;
		case 2: // 실패 - 수령 불가 구매미션 상품
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(936403), Utility.GetStringFormat(936400, result));
			break;
		case 3: // 실패 - 이미 수령 보상임
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(936403), Utility.GetStringFormat(936401, result));
			break;
		default:// 실패
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, Utility.GetString(936403), Utility.GetStringFormat(936402, result));
			Debug.LogError("OnRecv_A_MISSION_PRODUCT_RECV Error : " + result);
			break;
		}
	}

    void OnRecv_UnknownProtocol(PROTOCOL_TYPE type, PacketRead reader)
    {
        switch (type)
        {
        case PROTOCOL_TYPE.A_GET_TEAMNAME_BY_PID: OnRecv_A_GET_TEAMNAME_BY_PID(reader); break;

        case PROTOCOL_TYPE.A_IAP_INIT: OnRecv_A_Init(reader); break;
        case PROTOCOL_TYPE.A_IAP_VERIFY: OnRecv_A_Verify(reader); break;
		case PROTOCOL_TYPE.E_IAP_PROMOTION: OnRecv_E_IAP_Promotion(reader); break;

        case PROTOCOL_TYPE.E_GOOGLE_ACHIEVEMENT: OnRecv_E_GOOGLE_ACHIEVEMENT(reader); break;
        default: Debug.LogErrorFormat("Unknown protocol receive!!! : {0}", type.ToString()); break;
        }
    }
    #endregion Recv Packet

    #region fenreto purchase
    public enum NMRewardRequest
    {
        Remain_Check,
        Coupon_Reward,
        Promotion_Reward,
    };

	public void OnSend_N_GAMEACCOUNT_VERIFY( string strCert )
	{
		Net.GProtocol.OnSend_N_GAMEACCOUNT_VERIFY(strCert);
	}


    // 서버에 보상 아이템을 요청합니다.
    public bool  OnSend_N_VERIFY_RM(NMRewardRequest request)
    {
        WaitingUI.Active(true, null);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(
                PROTOCOL_TYPE.N_VERIFY_RM, 
                PACKET_ENCRYPT_TYPE.pET_NONE);
        writer.Serialize((byte)request);
        return writer.SendPacketEx();
    }
    #endregion



    #region GoogleAchievement

    void OnRecv_A_GET_TEAMNAME_BY_PID(PacketRead reader)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_GET_TEAMNAME_BY_PID);
        WaitingUI.Active(false, null);

        string nickName = reader.ReadString();
    }
    #endregion

    #region IAP
    public bool OnSend_R_Init(string playerID, string productID, string itemID, string phoneNumber = "")
    {
        if (Packet.Lock(PROTOCOL_TYPE.R_IAP_INIT) == false)
            return false;

        WaitingUI.Active(true, null);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_IAP_INIT, PACKET_ENCRYPT_TYPE.pET_NONE);

        writer.SerializeA((string)playerID);
        writer.SerializeA((string)productID);
        writer.SerializeA((string)itemID);
        writer.SerializeA((string)phoneNumber);

        return writer.SendPacketEx();
    }

    public bool OnRecv_A_Init(PacketRead reader)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_IAP_INIT);
        WaitingUI.Active(false, null);

        byte result = reader.ReadByte();
#if TESTNET
 Debug.LogWarning("OnRecv_A_Init : " + result);
#endif

        if( result == 0)						// Success!!
        {
            int ItemUID = reader.ReadInt32();
            string ProductID = reader.ReadStringA();            // 상품 ID
            string strMsg = reader.ReadStringA();					// 서버에서 보낸 메세지(안드로이드:구매되는것모코드, IOS:기타 정보코드)
        }
        else
        {
            switch ((IAPErrorCode)result)
            {
            case IAPErrorCode.UnablePurchase:		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936386); break;
            case IAPErrorCode.PurchaseOverflow:		MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936387); break;
            case IAPErrorCode.FenretoIAP_Maintance:MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936388); break;
                //"%d 에러가 발생하였습니다."
            default:								MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, string.Empty, string.Format(Utility.GetString(936389), result));	break;
            }
            return false;
        }

        return true;
    }

    public bool OnSend_R_Verify(string playerID, string purchases, bool isRemain, string phoneNumber = "")
    {
        if (Packet.Lock(PROTOCOL_TYPE.R_IAP_VERIFY) == false)
            return false;

        WaitingUI.Active(true, null);

        PacketWriter writer = Singleton<NetworkManager>.Inst.PacketEx(PROTOCOL_TYPE.R_IAP_VERIFY, PACKET_ENCRYPT_TYPE.pET_NONE);
        byte btRemain = isRemain == true ? (byte)1 : (byte)0;

        writer.SerializeA((string)playerID);
        writer.SerializeA((string)purchases);
        writer.SerializeA((string)phoneNumber);
        writer.Serialize((byte)btRemain);

        return writer.SendPacketEx();
    }

	public void OnRecv_E_IAP_Promotion(PacketRead reader)
	{
		WaitingUI.Active(false, null);
		int ItemUID = reader.ReadInt32();
		Debug.LogError("#Promotion E_IAP_Promotion");

		return;
	}

    public bool OnRecv_A_Verify(PacketRead reader)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_IAP_VERIFY);
        WaitingUI.Active(false, null);

        byte result = reader.ReadByte();     // IAP success 또는 Failed

        int ItemUID = reader.ReadInt32();    // 구매 상품 ID
        int ChargeItemID = reader.ReadInt32();
        Debug.LogWarning(String.Format("OnRecv_A_Verify ret:{0} shop:{1} item:{2} ", result, ItemUID, ChargeItemID));
        byte receiveMsgCode = reader.ReadByte();
        int reserved0 = reader.ReadInt32();
        int reserved1 = reader.ReadInt32();
        int reserved2 = reader.ReadInt32();
        int remainMinutes = reader.ReadInt32();	// 월정액 남은 시간
		int ExpireTime = reader.ReadInt32();	// 만료기간 체크
        long remainCoin = reader.ReadInt64();	// 보유한 금액

		byte ExtendCount = reader.ReadByte();
		string Message = reader.ReadStringA();		// 성공 : 구매 되는것 모코드, 실패 : 에러 메세지
		string validToken = reader.ReadStringA();	// 서버에서 보낸 JSON 데이터

        Debug.LogFormat("[IAP] GServer Purchase Response : {0}", validToken);

        if (result == 0)
        {
            userBase.InitPrevExchange();

			userBase.Cash_Change(remainCoin); userBase.SetMonthlyData( remainMinutes, ExpireTime );
            MainTopUI.RefreshMyMoney();

			NewChargeData chargeData = ChargeTBL.GetData(Message);
			if( chargeData != null )
			{
				if ( chargeData.chargeType == 1 )			// Charge, Cash 구매
				{
					MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936382 );	// 캐쉬가 충전 완료!!!
				}
				else if ( chargeData.chargeType == 2 )	// 월정액 구매
				{
					MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936383 );	// 월정액 구매 완료!!!
                    ShopPopUp.Adjust_MonthlyPass();
				}
				else if ( chargeData.chargeType == 3 )	// NonRenewal 상품
				{
					// 구매된 메세지 보여준다.
					ItemTBLData itemTable = ItemTBL.GetData(ChargeItemID);
					if ( itemTable != null )
					{
						MessageUI.Active(
							string.Format("{0}\n{1}", itemTable.GetItemName(), Utility.GetString(936384)),
							1.5f, true); //문자열 삽입
					}

					ShopProductUI goodsui = MainUI.GetUI<ShopProductUI>(UI.ShopProductUI);
					if( null != goodsui )
					{
						goodsui.SetActive(false);
					}

                    Singleton<GoodsManager>.Inst.Adjust_EventGoodsState(ItemUID, null);
					GoodsData goodsData = Singleton<GoodsManager>.Inst.GetGoodsData(ItemUID);
					if( goodsData != null && goodsData.category == GoodsCategory.Chain )
						Singleton<GoodsManager>.Inst.NextChainGoods();

                    ShopPopUp.Check_EventGoods(ItemUID);
				    ShopPopUp.Check_ChainGoods(ItemUID);
				}
                else if ( chargeData.chargeType == 4 ) //미션상품인경우
				{
					MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936412 );
					MissionPackagePurchaseBoxUI.Close();
					if( GameCommonTBL.GetData( GameCommonData.SHOPDIRECT_ON_OFF ) == 1)
						OnSend_R_SHOP_MISSION_LIST();
				}

				// Message로 JSON String이 옴
				string purchases = string.Empty;
				LitJson.JsonReader reader02 = new LitJson.JsonReader(validToken);
				while (reader02.Read())
				{
					if (reader02.Token.ToString() == "transactionId")
					{
						if (reader02.Value.ToString() == "transactionId")
						{
							reader02.Read();
							if (reader02.Token.ToString() == "ObjectStart")
							{
								continue;
							}
							else
							{
								purchases = reader02.Value.ToString();
								break;
							}
						}
					}
				}
				Garlania.IAP.Product iapInfo = Singleton<GoodsManager>.Inst.ProductInfo( Message );
				if( iapInfo != null )
				{
					string price = iapInfo.price.Replace(",", string.Empty);
					double priceAmount = 0;
					if (true == double.TryParse(price, out priceAmount))
					{

					}
					else
					{
						Singleton<GameGlobal>.Inst.LogFile("MeasureEvent : money=>" + price);
					}
				}
				else
				{


				}
            }
        }
        else
        {
            if (result == 1)	// 네트워크 오류 (결제 에러)
            {
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 0, 936385 );
            }
            return false;
        }
        return true;
    }
#endregion//IAP

	// Google Achievement.
	void OnRecv_E_GOOGLE_ACHIEVEMENT(PacketRead reader)
	{
		Net.AchievementCheckInfo checkInfo = null;
		Net.Result result = Net.GProtocol.OnRecv_E_GOOGLE_ACHIEVEMENT(reader, out checkInfo);
		if (result.isOK)
		{
			MissionGoogleAchData goolgeAch = MissionGoogleAchTBL.GetData(checkInfo.uID);
			if( goolgeAch != null )
			{
				for( int i=0 ; i<goolgeAch.code.Length ; i++ )
				{
					if( checkInfo.count >= goolgeAch.count[i] )
					{
					}
				}
			}
		}
    }

	/// <summary>
	/// 상대 지명 신청.
	/// </summary>
    public void OnSend_R_EXERCISE_INVITE_SEND(int userIndex, string userName)
    {
        vsUserIndex = userIndex;
        vsUserName = userName;

        Net.GProtocol.OnSend_R_EXERCISE_INVITE_SEND(userIndex);
    }
    void OnRecv_A_EXERCISE_INVITE_SEND(PacketRead reader)
    {
        var ret = Net.GProtocol.OnRecv_A_EXERCISE_INVITE_SEND(reader);
        if (ret.isOK)
        {
            var friendMatchInviteBox = FriendMatchInviteBoxUI.Open(vsUserName, OnSend_R_EXERCISE_INVITE_SEND_CANCEL);
            vsUserIndex = 0;
            vsUserName = string.Empty;
        }
        else
        {
			vsUserIndex = 0;
            vsUserName = string.Empty;

            switch (ret.server)
            {
            case 1: MessageUI.Active(912113, 1.5f, true); break;	//_REMOTE_PLAY_ING
            case 2: MessageUI.Active(912041, 1.5f, true); break;	//_INVALID_USER_INDEX
			case 6: MessageUI.Active(912211, 1.5f, true); break;	//매칭구단_MATCH_TEAM_SELECT_COUNT_OVER_ERROR
            default:MessageUI.Active(912208, 1.5f, true); break;	//_RESULT_MATCH_REQUEST_NOTFOUND
            }
        }
    }

	/// <summary>
	/// 지명 대전 신청 취소
	/// </summary>
    public void OnSend_R_EXERCISE_INVITE_SEND_CANCEL()
    {
        Net.GProtocol.OnSend_R_EXERCISE_INVITE_SEND_CANCEL();
    }
    void OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(PacketRead reader)
    {
        var ret = Net.GProtocol.OnRecv_A_EXERCISE_INVITE_SEND_CANCEL(reader);
        if (ret.isOK)
        {
        }
        else
        {
			MessageUI.Active(912208, 1.5f, true);		//_RESULT_MATCH_REQUEST_NOTFOUND
        }
    }

	/// <summary>
	/// 지명 대전 초대 받았다구~
	/// </summary>
	/// <param name="reader"></param>
    void OnRecv_E_EXERCISE_INVITE(PacketRead reader)
    {
        var ret = Net.GProtocol.OnRecv_E_EXERCISE_INVITE(reader);
        if (ret.server == 0)
        {
            MainBottomUI.OnActiveFriendButton(true);
        }
	}

	/// <summary>
	/// 친구초대에 응한다. 
	/// </summary>
	/// <param name="playRosterNo"></param>
	public void OnSend_R_EXERCISE_INVITE_JOIN(int playRosterNo)
	{
		Net.GProtocol.OnSend_R_EXERCISE_INVITE_JOIN(playRosterNo);
	}
	void OnRecv_A_EXERCISE_INVITE_JOIN(PacketRead reader)
	{
		var ret = Net.GProtocol.OnRecv_A_EXERCISE_INVITE_JOIN(reader);
		switch(ret.server)
		{
		case 0: break;
		case 1: MessageUI.Active(Utility.GetString(912211), 1.5f, true); break; //_MATCH_TEAM_SELECT_COUNT_OVER_ERROR
		case 2: MessageUI.Active(Utility.GetString(912210), 1.5f, true); break; //_SIMILAR_RATING_VERSUS_REQUEST_CANCEL
		case 3: MessageUI.Active(Utility.GetString(912210), 1.5f, true); break; //_INVALID_USER_INDEX
		default: MessageUI.Active(Utility.GetString(912210), 1.5f, true); break; //_RESULT_MATCH_REQUEST_NOTFOUND
		}
    }
	
	/// <summary>
	/// 상대방이 대전을 거절 했을 경우 호출
	/// </summary>
    public void OnSend_N_EXERCISE_INVITE_DENY()
    {
		Net.GProtocol.OnSend_N_EXERCISE_INVITE_DENY();
    }

    void OnRecv_E_EXERCISE_INVITE_DENY(PacketRead reader)
    {
        var ret = Net.GProtocol.OnRecv_E_EXERCISE_INVITE_DENY(reader);
        if (ret.isOK)
        {
            FriendMatchInviteBoxUI.Close();
			//	"상대방이 대전을 거절했습니다."
			MessageUI.Active(Utility.GetStringFormat(912230), 1.5f, true); 
        }
    }
    
	// 지명 대전 시작 요청을 했을 경우 들어온다.
    void OnRecv_E_EXERCISE_INFO(PacketRead reader)
    {
        var ret = Net.GProtocol.OnRecv_E_EXERCISE_INFO(reader);
        if (ret.isOK == false)
        {
            return;
        }
        
        // 매칭 창, 미리 보기 창 닫고, 대전 씬 부른다.
        FriendMatchInviteBoxUI.Close();
        Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.FriendlyWait);
        if (AppScene.sceneType == SceneType.VersusScene) AppScene.Load(SceneType.MainMenuScene, true);
		AppScene.Load(SceneType.VersusScene, 3);
	}

	// 기다리던 지명 대전이 없어졌다 (상대가 경기에 들기 전에 나갔다) : 경기 서버를 떠나고 알린 뒤 대전 화면에서 돌아간다.
	void OnRecv_E_VERSUS_CANCEL(PacketRead reader)
	{
		Net.GProtocol.OnRecv_E_VERSUS_CANCEL(reader);
		if (Singleton<VersusManager>.Inst.status != Versus.eStatus.FriendlyWait)
			return;
		Singleton<VersusManager>.Inst.OnStatus(Versus.eStatus.None);
		Singleton<NetworkManager>.Inst.Disconnect(SERVER_TYPE.ASERVER);
		MessageUI.Active(Utility.GetString(912210), 1.5f, true);
		if (AppScene.sceneType == SceneType.VersusScene) AppScene.BackOrMainMenu();
	}
}
