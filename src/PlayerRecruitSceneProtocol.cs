/*
 * Handles the network traffic of the player recruit screen: lobby, auction buying and registering,
 * scouts and player pieces. Initialize installs OnRecvMessage as the network manager's receive
 * callback, and Destroy hands that role back to GlobalProtocol.OnRecvMessage, so the two calls
 * must bracket the scene's life. Each OnSend_ method forwards its arguments to Net.GProtocol, and
 * each reply comes back through OnRecvMessage, which picks a private OnRecv_ handler or passes
 * unknown types to GlobalProtocol. Handlers let Net.GProtocol parse the packet, then on server
 * code 0 update the singleton managers and the current sub-scene, while other codes show a message
 * or log. The only state kept here is the scene reference and the card id awaiting skill regrant
 * confirmation.
 */
using System;
using System.Collections.Generic;
using Manage;
using UnityEngine;

/// <summary>
/// Keeps no packet data of its own; lists, counts and records live in the manager singletons, and
/// this class only moves parsed results into them and tells the visible UI to redraw.
/// </summary>
public class PlayerRecruitSceneProtocol : IProtocol
{
    #region value

    /// <summary>
    /// Set by Initialize and cleared by Destroy. The sub-scene accessors and IsAuctionScene
    /// dereference it, so every handler relies on Initialize having succeeded and Destroy not yet
    /// having run.
    /// </summary>
    PlayerRecruitScene scene { get; set; }

    private PlayerRecruitSceneUI sceneUI { get { return this.scene.sceneUI; } }
    /// <summary>
    /// Each manager accessor reads Singleton&lt;...&gt;.Inst on every use instead of caching it, so
    /// a handler works with whatever instance is current when the packet arrives.
    /// </summary>
    private NetworkManager netMgr { get { return Singleton<NetworkManager>.Inst; } }
    private ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }
    private PlayerPieceManager playerPieceMgr{ get { return Singleton<PlayerPieceManager>.Inst; } }
    private CardManager cardMgr { get { return Singleton<CardManager>.Inst; } }
    private CollectionManager collectionMgr { get { return Singleton<CollectionManager>.Inst; } }
    private UserBase userBase { get { return Singleton<UserBase>.Inst; } }
    private AuctionManager auctionMgr { get { return Singleton<AuctionManager>.Inst; } }

    // #SUBSCENE
    private PlayerRecruitLobbyScene lobbyScene { get { return this.scene.sceneMgr.currentScene == PlayerRecruitSubScene.Type.Lobby ? this.scene.sceneMgr.currentObject as PlayerRecruitLobbyScene : null; } }
    /// <summary>
    /// Each sub-scene accessor returns the current sub-scene object only when the scene manager's
    /// current type matches, and null otherwise; the `as` cast also yields null if the object is of
    /// another class. Handlers that call an accessor without a null check rely on the reply
    /// arriving while that sub-scene is still shown, while OnRecv_E_AUCTION_ITEM_SOLD and the lobby
    /// reply check for null first.
    /// </summary>
    private PlayerRecruitAuctionScene auctionScene { get { return this.scene.sceneMgr.currentScene == PlayerRecruitSubScene.Type.Auction ? this.scene.sceneMgr.currentObject as PlayerRecruitAuctionScene : null; } }
    private PlayerRecruitScoutScene scoutScene { get { return this.scene.sceneMgr.currentScene == PlayerRecruitSubScene.Type.Scout ? this.scene.sceneMgr.currentObject as PlayerRecruitScoutScene : null; } }
    private PlayerRecruitPlayerPieceScene playerPieceScene { get { return this.scene.sceneMgr.currentScene == PlayerRecruitSubScene.Type.PlayerPiece ? this.scene.sceneMgr.currentObject as PlayerRecruitPlayerPieceScene : null; } }
    #endregion value

    #region function - interface

    /// <summary>
    /// Accepts only a PlayerRecruitScene; for any other object it logs and returns false without
    /// touching the receive callback, so packets keep going to whichever handler was installed
    /// before.
    /// </summary>
    public bool Initialize(IScene obj)
    {
        this.scene = obj as PlayerRecruitScene;
        if (null == this.scene)
        {
            Debug.LogError("[PROTOCOL] PlayerRecruit scene object failed!"); return false;
        }

        // Registering here is what makes scene packets reach this class; Destroy passes
        // GlobalProtocol.OnRecvMessage back through the same call.
        netMgr.CallBackRecv(OnRecvMessage);
        return true;
    }

    /// <summary>
    /// Drops the scene reference and restores the global receive handler, so later packets of the
    /// types below fall to GlobalProtocol instead of a handler that needs the scene.
    /// </summary>
    public void Destroy()
    {
        scene = null;
        netMgr.CallBackRecv(GlobalProtocol.OnRecvMessage);
    }



    /// <summary>
    /// Cases are grouped by feature with regions. Any type not listed reaches the default branch
    /// and is passed to GlobalProtocol, so shared packets are still handled while this scene owns
    /// the callback.
    /// </summary>
    public void OnRecvMessage(PROTOCOL_TYPE type, PacketRead reader)
    {
        switch (type)
        {
            #region    // #Lobby

            case PROTOCOL_TYPE.A_RECRUIT_LOBBY_INFO:
                this.OnRecv_A_RECRUIT_LOBBY_INFO(reader);
                break;
            #endregion // #Lobby


            #region    // #Auction.1_init
            case PROTOCOL_TYPE.A_AUCTION_INITIAL_LIST:
                this.OnRecv_A_AUCTION_INITIAL_LIST(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_BASEPRICE:
                this.OnRecv_A_AUCTION_BASEPRICE(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_WEEKLY_PRICE:
                this.OnRecv_A_AUCTION_WEEKLY_PRICE(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_BUY_HISTORY:
                this.OnRecv_A_AUCTION_BUY_HISTORY(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_BUY:
                this.OnRecv_A_AUCTION_BUY(reader);
                break;
            #endregion // #Auction.1_init


            #region    // #Auction.2_register
            case PROTOCOL_TYPE.A_AUCTION_REGIST_COUNT:
                this.OnRecv_A_AUCTION_REGIST_COUNT(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_REGIST_INFO:
                this.OnRecv_A_AUCTION_REGIST_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_REGIST:
                this.OnRecv_A_AUCTION_REGIST(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_REREGIST_INFO:
                this.OnRecv_A_AUCTION_REREGIST_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_REREGIST:
                this.OnRecv_A_AUCTION_REREGIST(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_REGIST_HISTORY:
                this.OnRecv_A_AUCTION_REGIST_HISTORY(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_SOLD_RECV:
                this.OnRecv_A_AUCTION_SOLD_RECV(reader);
                break;
            // The failed-sale reply is routed to OnRecv_A_AUCTION_SOLD_FAILED_RECV, whose name
            // differs from the protocol constant.
            case PROTOCOL_TYPE.A_AUCTION_FAILED_RECV:
                this.OnRecv_A_AUCTION_SOLD_FAILED_RECV(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_GOODS_GRAPH:
                this.OnRecv_A_AUCTION_GOODS_GRAPH(reader);
                break;
            // This type has no matching OnSend_ in the class; it is only received, and its handler
            // is public unlike the other receive handlers.
            case PROTOCOL_TYPE.E_AUCTION_ITEM_SOLD:
                this.OnRecv_E_AUCTION_ITEM_SOLD(reader);
                break;
            #endregion // #Auction.2_register

            // The event-sell packets sit outside the region blocks but are dispatched like the
            // other auction replies.
            case PROTOCOL_TYPE.A_AUCTION_EVENT_SELL_INFO:
                this.OnRecv_A_AUCTION_EVENT_SELL_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_AUCTION_EVENT_SELL:
                this.OnRecv_A_AUCTION_EVENT_SELL(reader);
                break;

            #region    // #Scout.guild
            case PROTOCOL_TYPE.A_SCOUT_INFO:
                this.OnRecv_A_SCOUT_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_SCOUT_DETAIL_INFO:
                this.OnRecv_A_SCOUT_DETAIL_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_SCOUT_DISPATCH:
                this.OnRecv_A_SCOUT_DISPATCH(reader);
                break;
            case PROTOCOL_TYPE.A_SCOUT_RECRUIT:
                this.OnRecv_A_SCOUT_RECRUIT(reader);
                break;
            case PROTOCOL_TYPE.A_SCOUT_RELEASE:
                this.OnRecv_A_SCOUT_RELEASE(reader);
                break;
            #endregion // #Scout.guild


            #region    // #Piece.individual
            case PROTOCOL_TYPE.A_PIECE_INFO:
                this.OnRecv_A_PIECE_INFO(reader);
                break;
            case PROTOCOL_TYPE.A_PIECE_EXCHANGE:
                this.OnRecv_A_PIECE_EXCHANGE(reader);
                break;
            case PROTOCOL_TYPE.A_PIECE_DAILYCOUNT_EXTEND:
                this.OnRecv_A_PIECE_DAILYCOUNT_EXTEND(reader);
                break;
            #endregion // #Piece.individual

            // Unknown types are handed on unchanged, with the same reader, so GlobalProtocol reads
            // the packet from wherever the reader currently stands.
            default:
                GlobalProtocol.OnRecvMessage(type, reader);
                break;
        }
    }
    #endregion function - interface


    #region function - packet : NEW : for protocol refactoring
    /// <summary>
    /// Send methods in this region only forward to Net.GProtocol, which builds the request; the
    /// reply arrives later through OnRecvMessage and the matching OnRecv_ method.
    /// </summary>
    public void OnSend_R_RECRUIT_LOBBY_INFO()
    {
        Net.GProtocol.OnSend_R_RECRUIT_LOBBY_INFO();
    }
    /// <summary>
    /// Parsing is done by Net.GProtocol; this method only redraws the lobby, and only when the
    /// lobby sub-scene is current, so a reply arriving after the user left the lobby changes data
    /// but no UI.
    /// </summary>
    private void OnRecv_A_RECRUIT_LOBBY_INFO(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_RECRUIT_LOBBY_INFO(reader);
        if (result.isOK)
        {
            if( this.lobbyScene != null )
            {
                this.lobbyScene.ApplyLobby();
            }
        }
    }


    #region Auction.1_init
    public void OnSend_R_AUCTION_INITIAL_LIST()
    {
        Net.GProtocol.OnSend_R_AUCTION_INITIAL_LIST();
    }
    /// <summary>
    /// Only server code 0 does anything; the auction sub-scene is asked to apply the value list,
    /// and every other code is dropped silently with no message.
    /// </summary>
    private void OnRecv_A_AUCTION_INITIAL_LIST(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_AUCTION_INITIAL_LIST(reader);
        switch (result.server)
        {
        case 0:
            this.auctionScene.ApplyValueList();
            break;
        default:
            break;
        }
    }
    public void OnSend_R_AUCTION_BASEPRICE(List<int> lstPlayerID)
    {
        Net.GProtocol.OnSend_R_AUCTION_BASEPRICE(lstPlayerID);
    }
    /// <summary>
    /// On success the received list is sorted and stored for the auction tab being shown, the scene
    /// is refreshed so it reads the new list, and only then is the recruit info's requested player
    /// id list cleared. The clear targets recruitInfo even when the Favorite tab was the one
    /// refreshed.
    /// </summary>
    private void OnRecv_A_AUCTION_BASEPRICE(PacketRead reader)
    {
        List<Auction.DefaultInfo> lstInfo = new List<Auction.DefaultInfo>();
        var result = Net.GProtocol.OnRecv_A_AUCTION_BASEPRICE(reader, out lstInfo);
        switch (result.server)
        {
        case 0:
            this.SetBasePriceListByCurrScene(this.auctionScene.currStat, lstInfo);

            this.auctionScene.Refresh();
            this.auctionMgr.recruitInfo.ClearListPlayerID();
            break;
        default:
            break;
        }
    }
    /// <summary>
    /// Sorts lstInfo in place with CompareByPrice_Down, then replaces the by-price list of the Main
    /// or Favorite info with its entries. For any other state, for example Regist, the list is
    /// sorted but stored nowhere, so the manager keeps its previous lists.
    /// </summary>
    private void SetBasePriceListByCurrScene(PlayerRecruit.AuctionState stat, List<Auction.DefaultInfo> lstInfo)
    {
        lstInfo.Sort(new Comparison<Auction.DefaultInfo>(this.auctionMgr.CompareByPrice_Down));
        switch (stat)
        {
        case PlayerRecruit.AuctionState.Main:
            this.auctionMgr.recruitInfo.lstSortByPrice.Clear();
            for (int i = 0; i < lstInfo.Count; i++)
                this.auctionMgr.recruitInfo.lstSortByPrice.Add(lstInfo[i]);
            break;
        case PlayerRecruit.AuctionState.Favorite:
            this.auctionMgr.favoriteInfo.lstSortByPrice.Clear();
            for (int i = 0; i < lstInfo.Count; i++)
                this.auctionMgr.favoriteInfo.lstSortByPrice.Add(lstInfo[i]);
            break;
        default:
            break;
        }
    }
    public void OnSend_R_AUCTION_WEEKLY_PRICE(int playerID, int enchant)
    {
        Net.GProtocol.OnSend_R_AUCTION_WEEKLY_PRICE(playerID, enchant);
    }
    /// <summary>
    /// On success the weekly price goes to only one place, tried in order: an open detail box
    /// showing the same player, then an open lineup view box, then the auction sub-scene. For
    /// example, with the detail box open on player 10 and a reply for player 12, the detail box is
    /// skipped and the lineup box check runs next.
    /// </summary>
    private void OnRecv_A_AUCTION_WEEKLY_PRICE(PacketRead reader)
    {
        Auction.WeeklyPrice weeklyData = null;
        var result = Net.GProtocol.OnRecv_A_AUCTION_WEEKLY_PRICE(reader, out weeklyData);
        switch( result.server )
        {
        case 0:            
            if( MainUI.IsActiveUI( UI.PlayerDetailBoxUI ) )
            {
                var detailUI = MainUI.GetUI<PlayerDetailBoxUI>( UI.PlayerDetailBoxUI );
                // The break inside this if exits the outer switch, which is what stops the later
                // targets from also receiving the data.
                if( detailUI.setInfo.mainPlayer.playerID == weeklyData.playerID )
                {
                    PlayerDetailBoxUI.Refresh( PlayerDetailBoxUI.eRefreshType.Auction, weeklyData );
                    break;
                }
            }

            if( MainUI.IsActiveUI( UI.AuctionLineupViewBox ) )
            {
                AuctionLineupViewBoxUI.RefreshWeeklyAuctionPrice( weeklyData );
                break;
            }

            // In states other than Main, Favorite and Regist nothing is applied; Main and Favorite
            // both use recruitInfo.selectInfo, while Regist uses the auction manager's registUID.
            if( this.IsAuctionScene() )
            {
                switch( this.auctionScene.currStat )
                {
                case PlayerRecruit.AuctionState.Main:
                case PlayerRecruit.AuctionState.Favorite:
                    this.auctionScene.ApplyPlayerInfo( this.auctionMgr.recruitInfo.selectInfo, weeklyData );
                    break;

                case PlayerRecruit.AuctionState.Regist:
                    this.auctionScene.ApplyRegistPlayerInfo( this.auctionMgr.registUID, weeklyData );
                    break;
                }
            }
            break;
        default:
            break;
        }

    }
    /// <summary>
    /// Same test as the auctionScene accessor without the cast, so it stays true even if the
    /// current object is not a PlayerRecruitAuctionScene.
    /// </summary>
    private bool IsAuctionScene()
    {
        if( ( this.scene.sceneMgr.currentScene == PlayerRecruitSubScene.Type.Auction) )
        {
            return true;
        }
        return false;
    }
    public void OnSend_R_AUCTION_BUY_HISTORY()
    {
        Net.GProtocol.OnSend_R_AUCTION_BUY_HISTORY();
    }
    /// <summary>
    /// On success the buy history replaces the recruit record list and the recruit popup is
    /// refreshed; other codes are ignored silently.
    /// </summary>
    private void OnRecv_A_AUCTION_BUY_HISTORY(PacketRead reader)
    {
        List<Auction.DefaultInfo> lstBuyList = null;
        var result = Net.GProtocol.OnRecv_A_AUCTION_BUY_HISTORY(reader, out lstBuyList);
        switch( result.server )
        {
        case 0:
            this.CopyList( this.auctionMgr.recruitRecord.lstRecordInfo, lstBuyList );
            AuctionRecruitRegistPopupUI.RefreshRecruit();
            break;
        default:
            break;
        }
    }
    /// <summary>
    /// Replaces the contents of inList with copyList's elements in the same order. The list holds
    /// references, so both lists share the same DefaultInfo objects; an empty copyList leaves
    /// inList empty, and copyList must not be null because its Count is read.
    /// </summary>
    private void CopyList(List<Auction.DefaultInfo> inList, List<Auction.DefaultInfo> copyList)
    {
        inList.Clear();
        for (int i = 0; i < copyList.Count; i++)
            inList.Add(copyList[i]);
    }
    #endregion Auction.1_init


    #region Auction.2_register
    /// <summary>
    /// Sends nothing, and shows nothing, when the unique id is not a card the card manager knows;
    /// otherwise the private overload sends that card's unique id, player id and enchant.
    /// </summary>
    public void OnSend_R_AUCTION_REGIST_INFO(int uniqueID)
    {
        PlayerBase playerBase = cardMgr.FindCard(uniqueID);
        if (playerBase == null) // client checking
            return;
        this.OnSend_R_AUCTION_REGIST_INFO(playerBase);
    }
    private void OnSend_R_AUCTION_REGIST_INFO(PlayerBase pBase)
    {
        Net.GProtocol.OnSend_R_AUCTION_REGIST_INFO(pBase.uniqueID, pBase.playerID, pBase.playerEnchant);
    }
    /// <summary>
    /// On success the regist box opens with isReregist false and OnRegistNextStep as its callback,
    /// so confirming in the box leads to OnSend_R_AUCTION_REGIST for the same uID.
    /// </summary>
    private void OnRecv_A_AUCTION_REGIST_INFO(PacketRead reader)
    {
        Auction.DefaultRegistInfo registInfo = null;
        List<Auction.DefaultInfo> lstFirstOrder = null;
        var result = Net.GProtocol.OnRecv_A_AUCTION_REGIST_INFO(reader, out registInfo, out lstFirstOrder);
        switch (result.server)
        {
        case 0:
            AuctionRegistBoxUI.Open(registInfo.uID, false, registInfo, lstFirstOrder, this.OnRegistNextStep);
            break;
        default:
            break;
        }
    }
    /// <summary>
    /// The card is looked up again at send time; a missing card aborts silently. Its lock state is
    /// sent as one byte, 1 for locked and 0 for unlocked.
    /// </summary>
    public void OnSend_R_AUCTION_REGIST(int uniqueID, long price)
    {
        PlayerBase playerBase = cardMgr.FindCard(uniqueID);
        if (playerBase == null) // client checking
            return;

        int lockCheck = playerBase.isLock ? 1 : 0;
        Net.GProtocol.OnSend_R_AUCTION_REGIST(uniqueID, price, (byte)lockCheck);
    }
    /// <summary>
    /// On success the card's name is read before the card is removed from the local list, since
    /// after removal the lookup would no longer find it. Codes 1 to 7 each map to their own message
    /// id, and any other nonzero code shows 933102.
    /// </summary>
    private void OnRecv_A_AUCTION_REGIST(PacketRead reader)
    {
        Auction.DefaultRegistInfo registInfo = null;
        var result = Net.GProtocol.OnRecv_A_AUCTION_REGIST(reader, out registInfo);
        switch (result.server)
        {
        case 0:
            PlayerBase nPlayerBase = Utility.FindPlayerCard(registInfo.uID);
            if (nPlayerBase != null)
            {
                string strName = Manage.Utility.GetStringFormat(933130, nPlayerBase.name);
                MessageUI.Active(strName, 2.0f, true, false, null, true);
            }
            // Removal, scene refresh, enchant notice check and money refresh all happen after the
            // message so the user sees the result even if a later step changes the screen.
            Utility.RemovePlayerCard(this.cardMgr.FindCard(registInfo.uID));
            this.auctionScene.Refresh();
            Utility.CheckNoticeMark_Enchant();
            MainTopUI.RefreshMyMoney();
            break;
        case 1:
            MessageUI.Active(933103, -1.0f, true, false, null, true);
            break;
        case 2:
            MessageUI.Active(933100, -1.0f, true, false, null, true);
            break;
        case 3:
            MessageUI.Active(933101, -1.0f, true, false, null, true);
            break;
        case 4:
            MessageUI.Active(933104, -1.0f, true, false, null, true);
            break;
        case 5:
            MessageUI.Active(933106, -1.0f, true, false, null, true);
            break;
        case 6:
            MessageUI.Active(933105, -1.0f, true, false, null, true);
            break;
        case 7:
            MessageUI.Active(933121, -1.0f, true, false, null, true);
            break;
        default:
            MessageUI.Active( 933102, -1.0f, true, false, null, true );
            break;
        }
    }
    public void OnSend_R_AUCTION_REREGIST_INFO(long tradeNo)
    {
        Net.GProtocol.OnSend_R_AUCTION_REREGIST_INFO(tradeNo);
    }
    /// <summary>
    /// The box is opened with uID 0 and isReregist true, so OnRegistNextStep takes the re-register
    /// branch and sends the trade number held in registInfo instead of a card id.
    /// </summary>
    private void OnRecv_A_AUCTION_REREGIST_INFO(PacketRead reader)
    {
        Auction.DefaultRegistInfo registInfo = null;
        List<Auction.DefaultInfo> lstFirstOrder = null;
        var result = Net.GProtocol.OnRecv_A_AUCTION_REREGIST_INFO(reader, out registInfo, out lstFirstOrder);
        switch (result.server)
        {
        case 0:
            AuctionRegistBoxUI.Open(0, true, registInfo, lstFirstOrder, OnRegistNextStep);
            break;
        case 1:     // 유찰 기록이 없습니다.
            MessageUI.Active(933099, -1f, true, false, null, true);
            break;
        default:
            MessageUI.Active(933102, -1f, true, false, null, true);
            break;
        }
    }
    /// <summary>
    /// Callback from AuctionRegistBoxUI. A first registration goes through the uID overload, which
    /// repeats the card lookup and lock check, while a re-registration sends fields straight from
    /// info.
    /// </summary>
    private void OnRegistNextStep(bool isReregist, Auction.DefaultRegistInfo info)
    {
        if (isReregist)
            this.OnSend_R_AUCTION_REREGIST(info);
        else
            this.OnSend_R_AUCTION_REGIST(info.uID, info.userPrice);
    }
    public void OnSend_R_AUCTION_REREGIST(long tradeNo, byte stat, int playerID, int enchant, long rePrice)
    {
        Net.GProtocol.OnSend_R_AUCTION_REREGIST(tradeNo, stat, playerID, enchant, rePrice);
    }
    /// <summary>
    /// Unpacks the trade number, state byte, player id, enchant and the price the user entered, in
    /// the order the five-argument overload expects.
    /// </summary>
    public void OnSend_R_AUCTION_REREGIST(Auction.DefaultRegistInfo info)
    {
        this.OnSend_R_AUCTION_REREGIST(info.defInfo.tradeNo, (byte)info.stat, info.defInfo.playerID, info.defInfo.enchant, info.userPrice);        
    }
    /// <summary>
    /// On success the regist count and money are refreshed first, then a card is built from the
    /// player id and enchant only to get the name for the message. The record for the old trade
    /// number is then updated with the new info and the whole list is re-sorted, because the
    /// updated entry may belong at a different position.
    /// </summary>
    private void OnRecv_A_AUCTION_REREGIST(PacketRead reader)
    {
        Auction.DefaultRegistInfo registInfo = null;
        var result = Net.GProtocol.OnRecv_A_AUCTION_REREGIST(reader, out registInfo);
        switch (result.server)
        {
        case 0:
            this.auctionScene.AdjustRegistCount(this.auctionMgr.registCount, this.auctionMgr.registCountMax);
            MainTopUI.RefreshMyMoney();

            PlayerBase player = PlayerFactory.BuildNewCard( registInfo.defInfo.playerID, registInfo.defInfo.enchant, 0, false);
            if( player != null )
            {
                string strName = Manage.Utility.GetStringFormat( 933130, player.name );
                MessageUI.Active( strName, 2.0f, true, false, null, true );
            }

            this.auctionMgr.registRecord.Refresh(registInfo.oldTradeNo, registInfo);
            this.auctionMgr.registRecord.lstRecordInfo.Sort(new Comparison<Auction.DefaultRegistInfo>(auctionMgr.MultyCompareByRegist));
            AuctionRecruitRegistPopupUI.Refresh();
            break;
        case 1:
            MessageUI.Active(933099, -1.0f, true, false, null, true);
            break;
        case 2:
            MessageUI.Active(933100, -1.0f, true, false, null, true);
            break;
        case 3:
            MessageUI.Active(933101, -1.0f, true, false, null, true);
            break;
        default:
            MessageUI.Active( 933102, -1.0f, true, false, null, true );
            break;
        }
    }
    public void OnSend_R_AUCTION_REGIST_HISTORY()
    {
        Net.GProtocol.OnSend_R_AUCTION_REGIST_HISTORY();
    }
    /// <summary>
    /// On success the list is sorted with MultyCompareByRegist before it replaces the regist
    /// record, so the popup refreshed right after already sees the final order; the regist count is
    /// then adjusted on the auction sub-scene.
    /// </summary>
    private void OnRecv_A_AUCTION_REGIST_HISTORY(PacketRead reader)
    {
        List<Auction.DefaultRegistInfo> lstRegistInfo = null;
        var result = Net.GProtocol.OnRecv_A_AUCTION_REGIST_HISTORY(reader, out lstRegistInfo);
        switch( result.server )
        {
        case 0:
            lstRegistInfo.Sort(new Comparison<Auction.DefaultRegistInfo>(auctionMgr.MultyCompareByRegist));

            this.auctionMgr.registRecord.Clear();
            for (int i = 0; i < lstRegistInfo.Count; i++)
                this.auctionMgr.registRecord.lstRecordInfo.Add(lstRegistInfo[i]);
            AuctionRecruitRegistPopupUI.Refresh();

            this.auctionScene.AdjustRegistCount(this.auctionMgr.registCount, this.auctionMgr.registCountMax);
            break;
        default:
            break;
        }
    }
    public void OnSend_R_AUCTION_SOLD_RECV(List<long> lstTradeNo)
    {
        Net.GProtocol.OnSend_R_AUCTION_SOLD_RECV(lstTradeNo);
    }
    /// <summary>
    /// On success the manager's reward data is cleared and filled from the reply, money is redrawn,
    /// and the regist history is requested again so the record list is rebuilt by
    /// OnRecv_A_AUCTION_REGIST_HISTORY. Code 1 and all other failures show a message for three
    /// seconds.
    /// </summary>
    private void OnRecv_A_AUCTION_SOLD_RECV(PacketRead reader)
    {
        Auction.RegistReward registReward = null;
        var result = Net.GProtocol.OnRecv_A_AUCTION_SOLD_RECV(reader, out registReward);
        switch (result.server)
        {
        case 0:
            this.auctionMgr.registReward.Clear();
            this.auctionMgr.registReward.Copy(registReward);

            for (int i = 0; i < this.auctionMgr.registReward.lstRewardTradeNo.Count; i++)
            {
                long tradeNo = this.auctionMgr.registReward.lstRewardTradeNo[i];
                PlayerBase findBase = this.auctionMgr.FindRegistPlayerByTradeNo(tradeNo);
                if (findBase != null)
                {
                    long sellPrice = (long)((float)findBase.price * registReward.commissionPercent / 100f);
                }
            }
            // Money refresh and history request run after the reward copy, whatever the loop above
            // found.
            MainTopUI.RefreshMyMoney();
            OnSend_R_AUCTION_REGIST_HISTORY();
            break;
        case 1:
            // #933107 정보가 없습니다.
            MessageUI.Active(933107, 3.0f, true, false, null, true);
            break;
        default:
            MessageUI.Active(933102, 3.0f, true, false, null, true);
            break;
        }
    }    
    public void OnSend_R_AUCTION_SOLD_FAILED_RECV(long tadeNo)
    {
        Net.GProtocol.OnSend_R_AUCTION_FAILED_RECV(tadeNo);
    }
    /// <summary>
    /// On success a card is built from the returned player id and enchant; only if that succeeds is
    /// the user's previous exchange state reset. The failure message and the history request follow
    /// in both cases.
    /// </summary>
    private void OnRecv_A_AUCTION_SOLD_FAILED_RECV(PacketRead reader)
    {
        Auction.DefaultInfo info = null;
        var result = Net.GProtocol.OnRecv_A_AUCTION_FAILED_RECV(reader, out info);
        switch (result.server)
        {
        case 0:
            {
                PlayerBase playerBase = PlayerFactory.BuildNewCard(info.playerID, info.enchant, 0);
                if (null != playerBase)
                {
                    this.userBase.InitPrevExchange();
                }
                // #933092 경매 판매 실패
                MessageUI.Active(933092, 3.0f, true, false, null, true);
                OnSend_R_AUCTION_REGIST_HISTORY();
            }
            break;
        case 1:
            // #933107 정보가 없습니다.
            MessageUI.Active(933107, 3.0f, true, false, null, true);
            break;
        default:
            MessageUI.Active(933102, 3.0f, true, false, null, true);
            break;
        }
    }    
    /// <summary>
    /// The favorite is added locally right after the notify packet, without waiting for any reply.
    /// If the Favorite tab is showing, base prices for the whole favorite list are requested, and
    /// the reply is stored by the Favorite branch of SetBasePriceListByCurrScene.
    /// </summary>
    public void OnSend_N_AUCTION_FAVORITE_ADD(int playerID)
    {
        Net.GProtocol.OnSend_N_AUCTION_FAVORITE_ADD(playerID);
        this.auctionMgr.favoriteInfo.lstPlayerID.Add(playerID);

        if (this.auctionScene.currStat == PlayerRecruit.AuctionState.Favorite)
            this.OnSend_R_AUCTION_BASEPRICE(this.auctionMgr.favoriteInfo.lstPlayerID);
    }
    /// <summary>
    /// Mirrors the add path: notify, remove from the local list, and re-request base prices for the
    /// remaining favorites when that tab is showing.
    /// </summary>
    public void OnSend_N_AUCTION_FAVORITE_REMOVE(int playerID)
    {        
        Net.GProtocol.OnSend_N_AUCTION_FAVORITE_REMOVE(playerID);
        this.auctionMgr.favoriteInfo.RemovePlayerID(playerID);

        if (this.auctionScene.currStat == PlayerRecruit.AuctionState.Favorite)
            this.OnSend_R_AUCTION_BASEPRICE(this.auctionMgr.favoriteInfo.lstPlayerID);
    }
    public void OnSend_R_AUCTION_BUY(int playerID, int enchant, long price)
    {
        Net.GProtocol.OnSend_R_AUCTION_BUY(playerID, enchant, price);
    }
    /// <summary>
    /// Convenience overload that unpacks player id, enchant and price from an auction entry.
    /// </summary>
    public void OnSend_R_AUCTION_BUY(Auction.DefaultInfo info)
    {
        this.OnSend_R_AUCTION_BUY(info.playerID, info.enchant, info.price);
    }
    /// <summary>
    /// On success money is redrawn and the goods list for the bought player is refreshed before the
    /// name message, which appears only if a card can be built from the id and enchant. Codes 1 to
    /// 3 show messages; any other code only logs an error.
    /// </summary>
    private void OnRecv_A_AUCTION_BUY(PacketRead reader)
    {
        Auction.DefaultInfo info = null;
        var result = Net.GProtocol.OnRecv_A_AUCTION_BUY(reader, out info);
        switch (result.server)
        {
        case 0:
            MainTopUI.RefreshMyMoney();
            this.auctionScene.RefreshGoodsList(info.playerID);
            PlayerBase card = PlayerFactory.BuildNewCard( info.playerID, (int)info.enchant, 0, false );
            if( card != null )
            {
                string strName = Manage.Utility.GetStringFormat( 933122, card.name );
                MessageUI.Active( strName, 2.0f, true, false, null, true );

            }
            break;
        case 1:
            MessageUI.Active(933090, -1.0f, true, false, null, true);
            break;
        case 2:
            MessageUI.Active(933091, -1.0f, true, false, null, true);
            break;
        case 3:
            MessageUI.Active(933089, -1.0f, true, false, null, true);
            break;
        default:
            Debug.LogError("AUCTION_BUY is Error !!");
            break;
        }
    }
    public void OnSend_R_AUCTION_REGIST_COUNT()
    {
        Net.GProtocol.OnSend_R_AUCTION_REGIST_COUNT();
    }
    /// <summary>
    /// After parsing, the auction sub-scene is given the manager's current and maximum regist
    /// counts; failure codes are ignored.
    /// </summary>
    private void OnRecv_A_AUCTION_REGIST_COUNT(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_AUCTION_REGIST_COUNT(reader);
        switch (result.server)
        {
        case 0:
            this.auctionScene.AdjustRegistCount(this.auctionMgr.registCount, this.auctionMgr.registCountMax);
            break;
        default:
            break;
        }
    }
    public void OnSend_R_AUCTION_GOODS_GRAPH(int playerID, int enchant)
    {
        Net.GProtocol.OnSend_R_AUCTION_GOODS_GRAPH(playerID, enchant);
    }
    /// <summary>
    /// If either parsed output is null the method returns without touching the scene. Otherwise the
    /// goods are sorted with MultyCompareByEnchantPrice before being shown together with the weekly
    /// price; the return inside the case leaves the whole method.
    /// </summary>
    private void OnRecv_A_AUCTION_GOODS_GRAPH(PacketRead reader)
    {
        List<Auction.DefaultInfo> lstInfo = null;
        Auction.WeeklyPrice weeklyInfo = null;
        var result = Net.GProtocol.OnRecv_A_AUCTION_GOODS_GRAPH(reader, out lstInfo, out weeklyInfo);
        switch( result.server )
        {
        case 0:
            {
                if( lstInfo == null || weeklyInfo == null )
                    return;

				lstInfo.Sort(
					new Comparison<Auction.DefaultInfo>(
						this.auctionMgr.MultyCompareByEnchantPrice
					)
				);

                this.auctionScene.ApplyGoodsAndPlayerInfo( lstInfo, weeklyInfo );
                break;
            }


        default:
            break;
        }
    }
    /// <summary>
    /// Can arrive while any sub-scene is shown, so both the auction count update and the lobby
    /// redraw are guarded by a null check; the auction notice mark is set with 1 regardless of the
    /// sub-scene.
    /// </summary>
    public void OnRecv_E_AUCTION_ITEM_SOLD(PacketRead reader)
    {
        long tradeNo = 0;
        var result = Net.GProtocol.OnRecv_E_AUCTION_ITEM_SOLD(reader, out tradeNo);
        if (result.isOK)
        {
            Utility.CheckNoticeMark_Auction(1);

            if (this.auctionScene != null)
                this.auctionScene.AdjustRegistCount(this.auctionMgr.registCount, this.auctionMgr.registCountMax);

            if (this.lobbyScene != null)
            {
                this.lobbyScene.ApplyLobby();
            }
        }

    }
    public void OnSend_R_AUCTION_EVENT_SELL_INFO(long tradeNo)
    {
        Net.GProtocol.OnSend_R_AUCTION_EVENT_SELL_INFO(tradeNo);
    }
    /// <summary>
    /// Success refreshes the common popup in Auction_EventSell mode with the parsed info. Codes 1
    /// to 3 show their own messages; any other code shows 933110 with result.server passed as the
    /// second argument.
    /// </summary>
    private void OnRecv_A_AUCTION_EVENT_SELL_INFO(PacketRead reader)
    {
        Auction.EventSellInfo eventSellInfo = null;
        Net.Result result = Net.GProtocol.OnRecv_A_AUCTION_EVENT_SELL_INFO(reader, out eventSellInfo);

        switch (result.server)
        {
        case 0:
            {
                PlayerRecruitCommonPopupUI.Refresh(PlayerRecruitCommonPopupUI.Type.Auction_EventSell, eventSellInfo);
                break;
            }
        // #933146 판매 가격이 변경된 선수입니다.
        case 1:
            {
                MessageUI.Active(933146, -1.0f, true, false, null, true);
                break;
            }
        // #933090 선수를 찾을수 없습니다.
        case 2:
            {
                MessageUI.Active(933090, -1.0f, true, false, null, true);
                break;
            }
        // #933147 이벤트 기간이 아닙니다.
        case 3:
            {
                MessageUI.Active(933147, -1.0f, true, false, null, true);
                break;
            }
        default:
            {
                MessageUI.Active(933110, result.server, true, false, null, true);
                break;
            }
        }
    }
    public void OnSend_R_AUCTION_EVENT_SELL(long tradeNo)
    {
        Net.GProtocol.OnSend_R_AUCTION_EVENT_SELL(tradeNo);
    }
    /// <summary>
    /// On success the name message appears only if a card can be built from the sold player's id
    /// and enchant; money is then redrawn and the regist history is requested again to rebuild the
    /// record list. Failure codes are handled the same way as the event-sell info reply.
    /// </summary>
    private void OnRecv_A_AUCTION_EVENT_SELL(PacketRead reader)
    {
        Auction.EventSellResult eventSellResult = null;
        Net.Result result = Net.GProtocol.OnRecv_A_AUCTION_EVENT_SELL(reader, out eventSellResult);

        switch (result.server)
        {
        case 0:
            {
                PlayerBase playerBase = PlayerFactory.BuildNewCard(eventSellResult.playerInfo.playerID, eventSellResult.playerInfo.enchant, 0, false);
                if (null != playerBase)
                {
                    MessageUI.Active(Manage.Utility.GetStringFormat(933145, playerBase.name ), -1.0f, true, false, null, true);
                }

                MainTopUI.RefreshMyMoney();
                OnSend_R_AUCTION_REGIST_HISTORY();
                break;
            }
        // #933146 판매 가격이 변경된 선수입니다..
        case 1:
            {
                MessageUI.Active(933146, -1.0f, true, false, null, true);
                break;
            }
        // #933090 선수를 찾을수 없습니다.
        case 2:
            {
                MessageUI.Active(933090, -1.0f, true, false, null, true);
                break;
            }
        // #933147 이벤트 기간이 아닙니다.
        case 3:
            {
                MessageUI.Active(933147, -1.0f, true, false, null, true);
                break;
            }

        default:
            {
                MessageUI.Active(933110, result.server, true, false, null, true);
                break;
            }
        }
    }
    #endregion


    #region Scout.guild
    public void OnSend_R_SCOUT_INFO()
    {
        Net.GProtocol.OnSend_R_SCOUT_INFO();
    }
    /// <summary>
    /// Code 0 marks the scout packet as loaded on the scout manager before asking the scout
    /// sub-scene to redraw its scouters; code 1 and other codes only log warnings.
    /// </summary>
    private void OnRecv_A_SCOUT_INFO(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_SCOUT_INFO(reader);
        switch (result.server)
        {
        case 0:
            this.scoutMgr.isLoaded_ScoutPacket = true;
            this.scoutScene.RefreshScouterInfo();
            break;
        case 1:	
            Debug.LogWarning( "Scout : List not Exists!!!" );
            break;            
        default:
            Debug.LogWarningFormat( "#Network : OnRecv_A_SCOUT_INFO Error {0}", result.ToString() );
            break;
        }
    }
    public void OnSend_R_SCOUT_DETAIL_INFO(byte btScoutKind)
    {
        Net.GProtocol.OnSend_R_SCOUT_DETAIL_INFO(btScoutKind);
    }
    /// <summary>
    /// A new Scouter is passed by ref for Net.GProtocol to fill; on success that object is handed
    /// to the scout sub-scene, and on failure it is dropped.
    /// </summary>
    private void OnRecv_A_SCOUT_DETAIL_INFO(PacketRead reader)
    {
        Scouter pScouter = new Scouter();
        var result = Net.GProtocol.OnRecv_A_SCOUT_DETAIL_INFO(reader, ref pScouter);
        switch (result.server)
        {
        case 0:
            this.scoutScene.RefreshScoutPlayerInfo(pScouter);
            break;
        case 1:
            Debug.LogWarning("Scout Detail : List not Exists!!!");
            break;
        default:
            Debug.LogWarningFormat("#Network : OnRecv_A_SCOUT_DETAIL_INFO Error {0}", result.ToString());
            break;
        }
    }
    public void OnSend_R_SCOUT_DISPATCH(byte btScoutKind, int[] optionData)
    {
        Net.GProtocol.OnSend_R_SCOUT_DISPATCH(btScoutKind, optionData);
    }
    /// <summary>
    /// Uses the same by-ref Scouter pattern as the detail reply, and on success also redraws money.
    /// Code 1 shows 931022; other codes show 931020 and log an error.
    /// </summary>
    private void OnRecv_A_SCOUT_DISPATCH(PacketRead reader)
    {
        Scouter pScouter = new Scouter();
        var result = Net.GProtocol.OnRecv_A_SCOUT_DISPATCH(reader, ref pScouter);
        switch (result.server)
        {
        case 0:
            this.scoutScene.RefreshScoutPlayerInfo(pScouter);
            MainTopUI.RefreshMyMoney();
            break;
        case 1:	// 스카우터의 등급이 낮으면 스카우트되는 선수의 능력치와 계약금이 비공개로 나옵니다.
            MessageUI.Active(931022, -1f, true, false, null, true);
            break;
        default:
            MessageUI.Active(931020, -1f, true, false, null, true);
            Debug.LogErrorFormat("#Network : OnRecv_A_SCOUT_DISPATCH Error {0}", result.ToString());
            break;
        }
    }
    public void OnSend_R_SCOUT_RECRUIT(byte btScoutKind, byte btPlayerIndex)
    {
        Net.GProtocol.OnSend_R_SCOUT_RECRUIT(btScoutKind, btPlayerIndex);
    }
    /// <summary>
    /// The send lock for R_SCOUT_RECRUIT is released and the waiting indicator hidden before
    /// parsing, so both happen for every result code, including unknown ones.
    /// </summary>
    private void OnRecv_A_SCOUT_RECRUIT(PacketRead reader)
    {
        Packet.Unlock(PROTOCOL_TYPE.R_SCOUT_RECRUIT);
        WaitingUI.Active(false);
        
        Net.ScoutPlayerInfo scoutPlayer = new Net.ScoutPlayerInfo();
        var result = Net.GProtocol.OnRecv_A_SCOUT_RECRUIT(reader, ref scoutPlayer );
        switch (result.server)
        {
        case 0:
            {                
                this.scoutScene.RefreshScouterInfo();
                MainTopUI.RefreshMyMoney();
                this.scoutScene.CompleteScouterPlayerInfo(scoutPlayer.btPlayerIndex);

                // A full inventory ends the success path after the scouter refresh: no card is
                // built, and neither the 931026 message nor the enchant notice check runs.
                if (scoutPlayer.IsFullInven == 1)
                {
                    MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, Manage.Utility.GetString(931000), Manage.Utility.GetString(931023), null, null, -1, -1, -1);
                    return;
                }

                {
                    // The card is built from the unique id, player id and enchant in the reply,
                    // then its training values are zeroed and its recharter count, rental state,
                    // lock, skill and price are set from the scout data before the collection
                    // check sees it.
                    PlayerBase pBase = cardMgr.BuildCard( scoutPlayer.nUniqueID, scoutPlayer.nPlayerUID, scoutPlayer.btEnchant );
                    if (pBase != null)
                    {
                        pBase.trainingEXP = 0;
                        pBase.trainingPoint = 0;
                        pBase.remainRecharter = scoutPlayer.btRecharter;
                        pBase.SetRentalState( scoutPlayer.btRecharterAble );
                        pBase.isLock = false;
                        pBase.skillUID = scoutPlayer.nSkillUID == 0 ? 0 : scoutPlayer.nSkillUID;
                        
                        //  계약금 - 등록/갱신
                        pBase.price = scoutPlayer.nPlayerPrice;

                        //  도감의 해금
                        this.collectionMgr.CheckingCard( pBase );
                    }
                }
                // Shown even if the card could not be built, since it sits outside the null check.
                MessageUI.Active(931026, -1f, true, false, null, true);
                Utility.CheckNoticeMark_Enchant();
            }
            break;
        case 1:
            // Codes 1 to 4 open a notification box with title 931000 and a code-specific body;
            // code 2 also resets the previous exchange state first.
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 931000, 931020, 0, 0, -1, -1, -1);
            break;
        case 2:
            this.userBase.InitPrevExchange();
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 931000, 931021, 0, 0, -1, -1, -1);
            break;
        case 3:
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 931000, 931022, 0, 0, -1, -1, -1);
            break;
        case 4:
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 931000, 931023, 0, 0, -1, -1, -1);
            break;
        default:
            Debug.LogErrorFormat("#Network : OnRecv_A_SCOUT_RECRUIT Error {0}", result.ToString());
            break;
        }
    }
    public void OnSend_R_SCOUT_RELEASE(byte btScoutKind)
    {
        Net.GProtocol.OnSend_R_SCOUT_RELEASE(btScoutKind);
    }
    /// <summary>
    /// On success the scout sub-scene redraws its scouters and a two-second message appears; the
    /// parsed scout kind is not used.
    /// </summary>
    private void OnRecv_A_SCOUT_RELEASE(PacketRead reader)
    {
        byte btScoutKind = 0;
        var result = Net.GProtocol.OnRecv_A_SCOUT_RELEASE(reader, out btScoutKind);
        switch (result.server)
        {
        case 0:
            {                
                this.scoutScene.RefreshScouterInfo();
                MessageUI.Active(931025, 2f, true, false, null, true);
            }
            break;
        default:
            Debug.LogErrorFormat("#Network : OnRecv_A_SCOUT_RELEASE Error {0}", result.ToString());
            break;
        }
    }
    #endregion


    #region Piece.individual
    public void OnSend_R_PIECE_INFO()
    {
        Net.GProtocol.OnSend_R_PIECE_INFO();
    }
    /// <summary>
    /// The PlayerPiece sub-scene is entered only from this reply, so the switch happens after the
    /// server has answered with code 0; code 1 shows a short message and leaves the current
    /// sub-scene in place.
    /// </summary>
    private void OnRecv_A_PIECE_INFO(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_PIECE_INFO(reader);
        switch (result.server)
        {
        case 0:
            this.scene.OnChange( PlayerRecruitSubScene.Type.PlayerPiece, false );
            break;
        // #928013 10시부터 22시 40분까지만 조각상으로 이동할 수 있습니다.
        case 1:
            MessageUI.Active( 928013, 1.5f, true, false, null, true );
            break;
        default:
            Debug.LogError( string.Format( "#Network : OnRecv_A_PIECE_INFO Error {0}", result ) );
            break;
        }
    }    
    public void OnSend_R_PIECE_EXCHANGE(byte slotNo)
    {
        Net.GProtocol.OnSend_R_PIECE_EXCHANGE(slotNo);  // #구매 패킷 송신
    }
    /// <summary>
    /// Looks up the local entry for the returned slot. If that entry exists but now holds a
    /// different player, the method returns after a message, with no slot update, card, or money
    /// refresh. For example, slot 3 holding player 1001 with a reply for 1002 stops here. A missing
    /// entry only skips the slot update.
    /// </summary>
    private void OnRecv_A_PIECE_EXCHANGE(PacketRead reader)
    {
        Net.PieceExchangeResultInfo info = new Net.PieceExchangeResultInfo();
        var result = Net.GProtocol.OnRecv_A_PIECE_EXCHANGE(reader, ref info);
        switch (result.server)
        {
        case 0:                                                                 // #구매 성공
            {
                PlayerPiece.PiecePlayerInfo pPiecePlayerInfo = this.playerPieceMgr.playerPieceData.FindPiecePlayer( info.slotNo );
                if (pPiecePlayerInfo != null && pPiecePlayerInfo.playerUID != info.playerUID)   // client checking
                {
                    // #928014 변경된 선수입니다.
                    MessageUI.Active(928014, 1.5f, false, false, null, true);   
                    return;
                }

                // This runs only when a piece is found for the slot; a found entry with a different
                // player has already returned early.
                if (pPiecePlayerInfo != null)
                {
                    pPiecePlayerInfo.UpdateExchange();
                    // Called without a null check, so this relies on the PlayerPiece sub-scene
                    // still being current.
                    this.playerPieceScene.RefreshByPlayerPiece(pPiecePlayerInfo);
                }

                // The bought player's price is taken from the reply; the success message and
                // enchant notice check run only if the card was built, while money is redrawn
                // either way.
                PlayerBase playerBase = PlayerFactory.BuildNewCard(info.playerUID, (int)info.btEnchant, 0, false);
                if (playerBase != null)
                {
                    playerBase.price = info.playerPrice;
                    MessageUI.Active(928015, 1.5f, true, false, null, true);    // #928015 구매 성공!
                    Utility.CheckNoticeMark_Enchant();
                }
                MainTopUI.RefreshMyMoney();
            }
            break;
        case 1:    // #928016, 재화 부족으로 구매가 취소되었습니다.
            MessageUI.Active(928016, 1.5f, false, false, null, true);    // #928016, 구매 실패!                
            break;
        case 2:    // #928017, 카드가 정원 초과되어 구매가 취소되었습니다.
            MessageUI.Active(928017, 1.5f, false, false, null, true);    // #928017, 구매 실패!                
            break;
        case 3:    // #928018, 판매 시간이 지났거나 정상적이지 않은 구매입니다.
            MessageUI.Active(928018, 1.5f, false, false, null, true);    // #928018, 구매 실패!
            break;
        default:
            Debug.LogError( string.Format( "#Network : OnRecv_A_PIECE_EXCHANGE Error {0}", result ) );
            break;
        }
    }
    public void OnSend_R_PIECE_DAILYCOUNT_EXTEND()
    {
        Net.GProtocol.OnSend_R_PIECE_DAILYCOUNT_EXTEND();
    }
    /// <summary>
    /// On success the PlayerPiece sub-scene redraws today's piece info and money is redrawn; other
    /// codes only log.
    /// </summary>
    private void OnRecv_A_PIECE_DAILYCOUNT_EXTEND(PacketRead reader)
    {
        var result = Net.GProtocol.OnRecv_A_PIECE_DAILYCOUNT_EXTEND(reader);
        switch (result.server)
        {
        case 0:
            this.playerPieceScene.RefreshTodayPieceInfo();
            MainTopUI.RefreshMyMoney();
            break;
        default:
            Debug.LogError( string.Format( "#Network : OnRecv_A_PIECE_EXPAND Error {0}", result ) );
            break;
        }
    }
    #endregion
    #endregion


    /// <summary>
    /// Holds the card id between opening the confirm box and its OnMsgSkillChange callback; each
    /// request overwrites it, and ids of zero or less are treated as no card.
    /// </summary>
    int skillChangeUID = 0;
    /// <summary>
    /// Opens an Ok/Cancel box showing the cash and money costs only when the id is positive, the
    /// card is found and its card kind has cost data; any failure shows 933118 instead. No packet
    /// is sent here; sending waits for the user's Ok.
    /// </summary>
    public void OnSend_R_TEAMCARD_SKILL_REGRANT( int uID )
    {  
        PlayerBase findPlayer = 0 < uID ? cardMgr.FindCard( uID ) : null;
        if( findPlayer != null )
        {
            SkillChangeCostData costData = SkillChangeCostTBL.GetData( findPlayer.cardKind );
            if( costData != null )
            {
                this.skillChangeUID = uID;
                MessageBoxUI.Open(MsgType.OkCancel, OnMsgSkillChange, NotiType.Notification, 0, 925009, 0, 0, 
                                  costData.skillChangeCash, costData.skillChangeMoney, -1);
                return;
            }
        }

        MessageUI.Active(933118, 3.0f, true, false, null, true);
    }
    /// <summary>
    /// Only Ok does anything. The card and cost data are looked up again from the stored id, so a
    /// card that can no longer be found ends in 933118 instead of a send.
    /// </summary>
    private void OnMsgSkillChange(MsgID id)
    {
        if (id == MsgID.Ok)
        {            
            PlayerBase findPlayer = 0 < this.skillChangeUID ? cardMgr.FindCard( this.skillChangeUID ) : null;
            if( findPlayer != null )
            {
                SkillChangeCostData costData = SkillChangeCostTBL.GetData( findPlayer.cardKind );
                if( costData != null )
                {
                    // Both point and cash must cover the costs; the `||` skips the cash check when
                    // points already fail, and either failure returns without sending and without
                    // the 933118 message.
                    if (false == Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, costData.skillChangeMoney, null)
                    || false == Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, costData.skillChangeCash, null))
                        return;

                    Net.GProtocol.OnSend_R_TEAMCARD_SKILL_REGRANT( this.skillChangeUID );                    
                    return;
                }
            }

            MessageUI.Active(933118, 3.0f, true, false, null, true);
        }
    }    
}
