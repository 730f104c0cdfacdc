/*
 * The player-piece sub-scene. On Enter it activates the piece UI, wires that UI's handlers and
 * refreshes it. Each Execute then refreshes the remaining time from the manager's data. An
 * exchange click stores the slot in the manager and opens a confirm popup. OK on that popup sends
 * the exchange request for the stored slot. Expanding checks whether expansion is allowed and
 * whether the user has enough cash, then asks for confirmation before sending the extend request.
 * The Refresh methods call the UI without a null check, so they need the UI that Enter activated.
 */
using UnityEngine;
using System;

public class PlayerRecruitPlayerPieceScene : PlayerRecruitSubScene
{
    PlayerRecruitPlayerPieceSceneUI playerPieceSceneUI = null;

    public PlayerRecruitPlayerPieceScene(PlayerRecruitScene root, bool bRootScene, bool bBackScene) : base(root, PlayerRecruitSubScene.Type.PlayerPiece, bRootScene, bBackScene) { }

    public override void Enter()
    {
        base.Enter();

        playerPieceSceneUI = sceneUI.ActivePlayerRecruitPlayerPieceUI();
        if (playerPieceSceneUI != null)
        {
            playerPieceSceneUI.onClickBack = OnBack;
            playerPieceSceneUI.onClickExchange = OnClickExchange;
            playerPieceSceneUI.onClickExpandPiece = OnClickExpandPiece;
            playerPieceSceneUI.onPlayerDetail = OnPlayerDetail;
        }

        Refresh();

        MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString((int)GameStringTable.DataIndex.MainPR_PlayerPiece_Title));	// 선수조각
    }

    public override void Exit()
    {
        // The UI reference is dropped before the UI is deactivated and before the base Exit runs.
        playerPieceSceneUI = null;
        sceneUI.InactivePlayerRecruitPlayerPieceUI();
        base.Exit();
    }

    public override bool OnBack()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true);
        // Back plays the cancel sound, returns to the lobby and returns true.
        sceneMgr.Change(Type.Lobby, true);
        return true;
    }

    public override void Execute()
    {
        base.Execute();
        // Refreshes the remaining time on every tick.
        RefreshPlayerPieceExpireTime();
    }

    public void Refresh()
    {
        playerPieceSceneUI.Refresh();
    }

    public void RefreshByPlayerPiece(PlayerPiece.PiecePlayerInfo info)
    {
        playerPieceSceneUI.RefreshByPlayerPiece(info);
    }
    public void RefreshPlayerPieceExpireTime()
    {
        playerPieceSceneUI.RefreshPlayerPieceExpireTime(playerPieceMgr.playerPieceData.expireTime.remainTime);
    }

    public void RefreshTodayPieceInfo()
    {
        playerPieceSceneUI.RefreshTodayPieceInfo();
    }

    private void OnClickExchange(byte slotNo)
    {
        // The slot is kept in the manager because the popup callback receives only the message id.
        playerPieceMgr.selectedPlayerPieceSlotNo = slotNo;
        PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.PlayerPiece_Exchange, OnMsgPieceExchange);
    }

    /// <summary>
    /// send pieceExchange.
    /// </summary>
    /// <param name="id">message id</param>
    private void OnMsgPieceExchange(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            sceneProtocol.OnSend_R_PIECE_EXCHANGE(playerPieceMgr.selectedPlayerPieceSlotNo);
        }
    }
    private void OnClickExpandPiece()
    {
        // When expansion is not allowed, only a message box is shown.
        if (playerPieceMgr.IsEnableMaxPieceExpand())
        {
            int curMaxPiece = playerPieceMgr.playerPieceData.todayMaxPiece;
            int addCount = ManagePieceAddTBL.GetPieceAddValue();
            int addCostCash = ManagePieceAddTBL.GetPieceAddCostCash();

            long userHasCash = userBase.GetMoney(E_GAME_MONEY.eGM_CASH);
            // With less cash than the cost, an OK/Cancel box is shown, and OK opens the shop.
            if (userHasCash < addCostCash)
            {
                MessageBoxUI.Open(MsgType.OkCancel, OnChangeCashShopScene, NotiType.Question, 0,  (int)GameStringTable.DataIndex.Result_00005);
            }
            else
            {
                // The line shows the current limit and the limit after expansion. For example, a
                // limit of 5 with 3 added gives 5 and 8.
                string endLine = Manage.Utility.GetStringFormat((int)GameStringTable.DataIndex.MainPR_PlayerPiece_Count_Expand_Desc
                                                                    , curMaxPiece, curMaxPiece + addCount);

                // Builds a three-part message using NGUI-style colour tags, with the middle part
                // in a different colour.
                string confirmTxt = string.Format(confirmTxt = "[c][474C54]{0}\n\n[0071BB]{1}\n\n[474C54]{2}"
                                                    , Manage.Utility.GetString((int)GameStringTable.DataIndex.MainPR_PlayerPiece_Count_Expand_Desc2)
                                                    , Manage.Utility.GetString((int)GameStringTable.DataIndex.MainPR_PlayerPiece_Count_Expand_Desc3)
                                                    , endLine);

                // The cash cost is passed to the confirm box, and OK sends the extend request.
                MessageBoxUI.Open(MsgType.OkCancel, OnMsgExpandPiece, NotiType.Notification
                                                , Manage.Utility.GetString((int)GameStringTable.DataIndex.MainPR_PlayerPiece_Count_Expand)
                                                , confirmTxt, string.Empty, string.Empty, addCostCash);
            }
        }
        else
        {
            MessageBoxUI.Open(MsgType.Ok, (int)GameStringTable.DataIndex.MainPR_PlayerPiece_Count_Expand_Desc4);
        }
    }

    /// <summary>
    /// 선수상세 보기.
    /// </summary>
    /// <param name="id">playerDB ID</param>
    private void OnPlayerDetail(int id)
    {
        // Looks up the first entry whose player UID equals the id. If none matches, no detail box
        // opens.
        PlayerPiece.PiecePlayerInfo player = playerPieceMgr.playerPieceData.pPlayerList.Find(x => x.playerUID == id);
        if (player == null)
        {
            return;
        }

        PlayerDetailBoxUI ui = PlayerDetailBoxUI.Open(player.playerUID, false, player.enchant, PlayerDetailBoxUI.Type.DefaltOnly);
    }

    private void OnChangeCashShopScene(MsgID id)
    {
        // Anything other than OK leaves the user on the current scene.
        if (id != MsgID.Ok) return;

        ShopPopUp.Open(6, 0);
    }

    private void OnMsgExpandPiece(MsgID id)
    {
        if (id == MsgID.Ok)
        {
            // Only OK sends the daily-count extend request.
            sceneProtocol.OnSend_R_PIECE_DAILYCOUNT_EXTEND();
        }
    }
}
