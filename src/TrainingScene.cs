using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The training screen of team management: the training slots the user holds, and the players
/// to send. A player is put into the first free slot and his training starts; a finished slot is
/// closed with a click (the server raises the player), a running one cancelled.
/// </summary>
public class TrainingScene : TeamManageSubScene
{
    public TrainingScene(TeamManageScene root, bool bRootScene, bool bBackScene)
        : base(root, Type.Training, bRootScene, bBackScene)
    {
    }

    public TrainingSceneUI uiTraining { get; private set; }
    public TrainingManager trainingMgr { get { return Singleton<TrainingManager>.Inst; } }

    public override void Enter()
    {
        base.Enter();

        MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(sceneType));
        AppScene.Change((int)sceneType);

        uiTraining = sceneUI.ActiveTrainingUI();
        if (null != uiTraining)
        {
            uiTraining.onClickSlot = OnClickSlot;
            uiTraining.onClickCancel = OnClickCancel;
            uiTraining.onClickPlayer = OnClickPlayer;
        }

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

        uiTraining.Apply(trainingMgr.lstData, players);
    }

    TrainingSlotData FindEmptySlot()
    {
        foreach (TrainingSlotData slot in trainingMgr.lstData)
        {
            if (slot.isEmpty)
                return slot;
        }
        return null;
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
