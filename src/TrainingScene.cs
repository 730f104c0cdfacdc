using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The training screen of team management: the training slots (TrainingListItemUI), and the
/// players to send. A player is put into the slot picked (else the first free one) and his
/// training starts (its cost and time from TrainingCostTBL); help items shorten a running one
/// (TrainingHelpItemListUI); a finished slot is closed (the server raises the player), a running
/// one cancelled; a locked slot is unlocked for TrainingOpenCostTBL's cash.
/// </summary>
public class TrainingScene : TeamManageSubScene
{
    public TrainingScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.Training, bRootScene, bBackScene)
    {
    }

    public TrainingSceneUI uiTraining { get; private set; }
    public TrainingManager trainingMgr { get { return Singleton<TrainingManager>.Inst; } }

    byte selSlotIndex;      // the slot whose player pick was clicked (0: none)

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(sceneType));
        AppScene.Change((int)sceneType);

        uiTraining = sceneUI.ActiveTrainingUI();
        if (null != uiTraining)
        {
            uiTraining.onClickPlayer = OnClickPlayer;
            uiTraining.onMakeSlot = WireSlot;
        }
        selSlotIndex = 0;

        Adjust();
        sceneProtocol.OnSend_R_TRAINING_INFO();
    }

    public override void Exit()
    {
        if (null != uiTraining)
        {
            uiTraining = null;
            sceneUI.InactiveTrainingUI();
        }
        base.Exit();
    }

    public override void Adjust()
    {
        if (null == uiTraining)
            return;

        // 훈련 중이 아닌 선수만 보낼 수 있다
        List<PlayerBase> players = cardMgr.GetPlayers();
        players.RemoveAll(x => null != trainingMgr.GetDataByCardUID(x.uniqueID));
        players.Sort(Manage.Utility.CompareByUniqueID);

        List<ItemData> helpItems;
        Singleton<ItemManager>.Inst.GatherItemByEffCategory((int)ITEM_EFFECT_CATEGORY.TraiingHelpItem, out helpItems);
        uiTraining.Apply(trainingMgr, helpItems, players);
    }

    TrainingSlotData FindEmptySlot()
    {
        TrainingSlotData picked = trainingMgr.GetDataBySlotIDx(selSlotIndex);
        if (null != picked && picked.isEmpty)
            return picked;
        foreach (TrainingSlotData slot in trainingMgr.lstData)
        {
            if (slot.isEmpty)
                return slot;
        }
        return null;
    }

    /// <summary>
    /// A slot's buttons: unlock, player pick, help items (opened on the slot, used through the
    /// server), finish and cancel; its player's card held long opens his detail box.
    /// </summary>
    void WireSlot(TrainingListItemUI slotUI)
    {
        slotUI.onClickUnLock = OnClickUnLock;
        slotUI.onClickSelectPlayer = x => selSlotIndex = x;
        slotUI.onClickOpenItemList = x => slotUI.OpenItemList();
        slotUI.onClickUseItem = (x, items) => sceneProtocol.OnSend_R_TRAINING_USE_ITEM(x, items);
        slotUI.onClickTrainingComplete = OnClickSlot;
        slotUI.onClickTrainingCancel = OnClickCancel;
        slotUI.onPlayerDetail = x => PlayerDetailBoxUI.Open(x, true, (byte)PLAYER_DETAIL_BOX_TYPE.NONE, PlayerDetailBoxUI.Type.Defalut, 63);
    }

    void OnClickUnLock(byte slotIndex)
    {
        if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, Singleton<TrainingOpenCostTBL>.Inst.GetStartCost()))
            sceneProtocol.OnSend_R_TRAINING_SLOT_ADD(slotIndex);
    }

    void OnClickPlayer(int uID)
    {
        PlayerBase player = cardMgr.FindCard(uID);
        if (null == player)
            return;

        TrainingSlotData slot = FindEmptySlot();
        if (null == slot)
        {
            // 빈 훈련 슬롯이 없다
            MessageUI.Active(925648, 1.5f, true, false);
            return;
        }

        // 슬롯에 선수를 먼저 앉히고 훈련 시작을 보낸다 (응답이 그 슬롯의 훈련을 켠다)
        selSlotIndex = 0;
        slot.Apply(player);
        sceneProtocol.OnSend_R_TRAINING_START(slot.slotIndex, uID, 0, 0);
    }

    void OnClickSlot(byte slotIndex)
    {
        TrainingSlotData slot = trainingMgr.GetDataBySlotIDx(slotIndex);
        if (null == slot || slot.isEmpty)
            return;

        if (slot.isTraining)
        {
            // 아직 훈련 중
            MessageUI.Active(925606, 1.5f, true, false);
            return;
        }

        sceneProtocol.OnSend_R_TRAINING_END(slotIndex);
    }

    void OnClickCancel(byte slotIndex)
    {
        TrainingSlotData slot = trainingMgr.GetDataBySlotIDx(slotIndex);
        if (null == slot || slot.isEmpty)
            return;

        sceneProtocol.OnSend_R_TRAINING_CANCEL(slotIndex);
    }
}
