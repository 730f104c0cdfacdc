/*
 * Drives the player enchant screen. It builds the list of enchantable cards from cardMgr, filtered
 * by position and sorted by the chosen rule, and tracks two selections in targetPB and materialPB:
 * a target card and a material card. Card clicks fill the target slot first and then the material
 * slot, asking the server for the target's price through sceneProtocol. When the material has the
 * higher enchant level, the two cards are swapped. The enchant button runs lock, currency and
 * confirmation checks before sending the enchant request. Enter must run before the other methods,
 * because it fetches uiScene and wires the UI callbacks back into this class; Exit undoes both.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TeamManage;
using TeamManage.PlayerUpgrade;
using Club;
using Manage;

public class PlayerEnchantScene : TeamManageSubScene
{
    public PlayerEnchantSceneUI uiScene;
    /// <summary>
    /// Card whose lock UnLockPlayer clears when the player confirms. It is set when a locked
    /// material is clicked and set to the clicked material uid after its checks pass. It is reset
    /// to 0 when a target is accepted.
    /// </summary>
    private int tempUnlockUID;

    /// <summary>
    /// Current enchantable cards after filter and sort. It is null when the filter leaves nothing,
    /// and FindPlayerBase searches only this list.
    /// </summary>
    private List<PlayerBase> lstPB;
    private PlayerBase targetPB;
    private PlayerBase materialPB;

    /// <summary>
    /// Price last given to Apply_NextPlayerPrice, handed back to the UI whenever a filter or sort
    /// change redraws the list.
    /// </summary>
    private long targetNextPrice = 0;

    /// <summary>
    /// Filter and sort choices are not reset by Setup or Exit, so they carry over to the next list
    /// rebuild.
    /// </summary>
    PositionFilterType filterType;
    PlayerSortType sortType;

    public PlayerEnchantScene(TeamManageScene root, bool bRootScene, bool bBackScene) :
        base(root, Type.PlayerEnchant, bRootScene, bBackScene)
    { }

    public override void Enter()
    {
        base.Enter();

        AppScene.Change((int)sceneType);

        if (Singleton<TutorialManager>.Inst.CurrentTutorial == TutorialInfoTBL.TYPE.Enchant)
        {
            TutorialUI.Open(this, true);
        }

        uiScene = sceneUI.ActivePlayerEnchantUI();
        if (null != uiScene)
        {
            // Clicks on the list, the target slot and the material slot share one handler, which
            // decides by uid whether to select or deselect.
            uiScene.onClickCard = OnClick_Card;
            uiScene.onClickTargetCard = OnClick_Card;
            uiScene.onClickMaterialCard = OnClick_Card;
            uiScene.onClickEnchant = OnClickEnchant;
            uiScene.onClickSort = OnClickSort;
            uiScene.onClickFilter = OnClickFilter;
            uiScene.onSwap = OnSwap;
            uiScene.onClickReset = Reset;
            uiScene.onDetail = OnClickPlayerDetail;

            // Delegates are assigned before Setup because Setup hands onClickSort and
            // onClickFilter to the sort menus by value.
            uiScene.Setup();
        }

        // The key must match the one Exit removes.
        RefreshUI.Register("PlayerEnchant", RefreshType.PlayerEnchant_PlayerPrice, Refresh, false);
    }

    public override void Exit()
    {
        RefreshUI.Remove("PlayerEnchant");

        targetPB = null;
        materialPB = null;

        uiScene = null;
        sceneUI.InactivePlayerEnchantUI();

        base.Exit();
    }

    public override void Adjust()
    {
        // Rebuilds the list with the current filter and sort, so cards changed elsewhere appear or
        // drop out while both selections are kept.
        GetTargetPlayerList(filterType, out lstPB);
        uiScene.Adjust_List(lstPB);

        uiScene.Refresh(targetPB, materialPB);
    }

    public void Setup()
    {
        targetPB = null;
        materialPB = null;

        uiScene.Setup();
    }

    public void Apply()
    {
        GetTargetPlayerList(filterType, out lstPB);

        // Setup clears both selections, so the list is applied with empty slots and a price of 0,
        // which the UI does not display.
        Setup();
        uiScene.Apply(lstPB, targetPB, materialPB, 0);

        uiScene.Apply_EnchantEvent(Singleton<TrainingManager>.Inst.lobbyData.eventEnchantRate);
    }

    void CheckEmpty(List<PlayerBase> lst)
    {
        uiScene.CheckEmpty(cardMgr.GetPlayers());
    }

    public void Apply_NextPlayerPrice(long price)
    {
        // Stored so that later filter and sort redraws can show the price again.
        targetNextPrice = price;

        uiScene.Apply_NextPlayerPrice(price);
    }

    public void Refresh()
    {
        uiScene.Refresh(targetPB, materialPB);
    }

    public void SetActive(bool active)
    {
        if (null != uiScene)
        {
            uiScene.SetActive(active);
        }
    }

    /// <summary>
    /// Gathers the cards for the position filter, keeps only those
    /// Manage.Utility.CheckEnchantableCard accepts and sorts them by sortType. It returns the
    /// count, or -1 with rtList set to null when none pass. For example, 5 pitchers of which 2 are
    /// enchantable give a sorted list of 2 and a return value of 2.
    /// </summary>
    int GetTargetPlayerList(PositionFilterType filterType, out List<PlayerBase> rtList)
    {
        List<PlayerBase> lstAll = null;
        switch (filterType)
        {
            case PositionFilterType.PosAll: lstAll = cardMgr.GetPlayers(); break;
            case PositionFilterType.PosBatter: lstAll = cardMgr.GetBatters(); break;
            case PositionFilterType.PosPitcher: lstAll = cardMgr.GetPitchers(); break;
        }

        rtList = new List<PlayerBase>();
        for (int i = 0; i < lstAll.Count; i++)
        {
            if (true == Manage.Utility.CheckEnchantableCard(lstAll[i]))
            {
                rtList.Add(lstAll[i]);
            }
        }

        if (rtList.Count > 0)
        {
            SortPlayerList(sortType, ref rtList);

            return rtList.Count;
        }

        // Only the all-positions view updates the enabled state of the sort and filter buttons,
        // enabling them when cardMgr holds any player at all.
        if (PositionFilterType.PosAll == filterType)
        {
            CheckEmpty(rtList);
        }

        rtList = null;

        return -1;
    }

    bool ExistTargetPlayer(int uid)
    {
        if (null == lstPB)
            return true;

        foreach (var player in lstPB)
        {
            if (player.uniqueID == uid)
                return false;
        }

        return true;
    }

    /// <summary>
    /// Handles a click from the list or a slot. With no target, the card becomes the target, and
    /// clicking the target again clears both slots. With a target but no material, the card becomes
    /// the material, and clicking the material again empties only that slot. Any other click while
    /// both slots are full does nothing.
    /// </summary>
    void OnClick_Card(int uid)
    {
        if (null == targetPB)
        {
            targetPB = FindPlayerBase(uid);

            // A rejected card leaves the target slot empty; the rejecting check shows its own
            // message.
            if (CheckResistTargetPlayer(targetPB))
            {
                targetPB = null;
                return;
            }

            CheckBtnState();

            // Asks the server for the price at the target's current enchant level.
            sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(targetPB.playerID, (byte)targetPB.playerEnchant);
        }
        else if (targetPB.uniqueID == uid)
        {
            Reset();
        }
        else if (null == materialPB)
        {
            materialPB = FindPlayerBase(uid);
            if (CheckResistMaterialPlayer(materialPB))
            {
                materialPB = null;
                return;
            }

            CheckBtnState();

            tempUnlockUID = uid;

            // A material with a higher level than the target takes the target slot. For example, a
            // target at 3 and a material at 5 are swapped so the level-5 card is enchanted, a
            // message is shown and the price is requested for the new target. A material at
            // exactly 10 stays where it is.
            if (null != materialPB && materialPB.playerEnchant != 10 && targetPB.playerEnchant < materialPB.playerEnchant)
            {
                // SwapEnchantSlot returns true without swapping when the material is at level 10
                // or above.
                if(true == SwapEnchantSlot())
                    return;
                MessageUI.Active(925534, 2, true, false, null, true);
                sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(targetPB.playerID, (byte)targetPB.playerEnchant);
            }
            else
            {
                uiScene.Refresh(targetPB, materialPB);
            }
        }
        else if (materialPB.uniqueID == uid)
        {
            materialPB = null;

            CheckBtnState();

            uiScene.Refresh(targetPB, materialPB);
        }
    }

    /// <summary>
    /// Clears both slots and hides the reset and swap buttons; the UI reset button also calls this
    /// method.
    /// </summary>
    void Reset()
    {
        targetPB = null;
        materialPB = null;

        if (null != uiScene)
        {
            uiScene.ActiveResetBtn(false, false);
            uiScene.ActiveSwapBtn(false, false);

            uiScene.Refresh(null, null);
        }
    }

    void CheckBtnState()
    {
        // Swap is visible only when both slots are filled and clickable only while the material is
        // below level 10. Reset is visible whenever a target is chosen.
        uiScene.ActiveSwapBtn(((targetPB != null) && (materialPB != null)) ? true : false, ((materialPB != null) && (materialPB.playerEnchant < 10)) ? true : false);
        uiScene.ActiveResetBtn(targetPB != null ? true : false, true);
    }

    /// <summary>
    /// Exchanges target and material and returns false. When the material is at level 10 or more,
    /// the level CheckResistTargetPlayer refuses as a target, it returns true and leaves both in
    /// place.
    /// </summary>
    private bool SwapEnchantSlot()
    {
        if(10 <= materialPB.playerEnchant)
            return true;

        PlayerBase tempPB = targetPB;
        targetPB = materialPB;
        materialPB = tempPB;
        return false;
    }

    void OnSwap()
    {
        if(true == SwapEnchantSlot())
            return;

        // The new target needs its own price.
        sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(targetPB.playerID, (byte)targetPB.playerEnchant);
    }

    /// <summary>
    /// Answer to the unlock question from CheckResistMaterialPlayer; on Ok it sends an unlock for
    /// tempUnlockUID. The card stays out of the material slot until it is clicked again.
    /// </summary>
    private void UnLockPlayer(MsgID id)
    {
        if (MsgID.Ok == id)
        {
            sceneProtocol.OnSend_R_TEAMCARD_LOCK(tempUnlockUID, false);
        }
    }

    /// <summary>
    /// Shows a message and returns true when the card cannot be a target: it is in training, at
    /// level 10 or above, or rented.
    /// </summary>
    bool CheckResistTargetPlayer(PlayerBase pb)
    {
        if (true == pb.isTraining)
        {
            MessageUI.Active(925531, -1f);
            return true;
        }
        if (10 <= pb.playerEnchant)
        {
            MessageUI.Active(925543, -1f);
            return true;
        }
        if (true == pb.isRentalCard)
        {
            MessageUI.Active(925544, -1f);
            return true;
        }
        tempUnlockUID = 0;
        return false;
    }

    /// <summary>
    /// Returns true when the card cannot be a material. A card in training only gets a notice. A
    /// locked card is remembered in tempUnlockUID, and the player is asked whether to unlock it.
    /// </summary>
    bool CheckResistMaterialPlayer(PlayerBase pb)
    {
        if (true == pb.isTraining)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, 880375, 925526);
            return true;
        }
        if (true == pb.isLock)
        {
            tempUnlockUID = pb.uniqueID;
            MessageBoxUI.Open(MsgType.OkCancel, UnLockPlayer, NotiType.Question, 880375, 925527);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Looks up a card by unique ID in the filtered list only, so a card hidden by the filter
    /// returns null.
    /// </summary>
    PlayerBase FindPlayerBase(int uid)
    {
        if (null == lstPB)
        {
            Debug.LogError(">>> PlayerUpgradeSceneUI :: FindPlayerBase >>> lstPB is Null!");
            return null;
        }

        for (int i = 0; i < lstPB.Count; i++)
        {
            if (uid == lstPB[i].uniqueID)
            {
                return lstPB[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Sorts in place; the Low and New orders reuse the High and Old sorts and then reverse them.
    /// For any other sort type it returns true and leaves the list unsorted.
    /// </summary>
    bool SortPlayerList(PlayerSortType type, ref List<PlayerBase> lst)
    {
        switch (type)
        {
            case PlayerSortType.HighOverall: PlayerEnchantCardSort.Sort(ref lst); break;
            case PlayerSortType.LowOverall: PlayerEnchantCardSort.Sort(ref lst); lst.Reverse(); break;
            case PlayerSortType.OldPlayer: lst.Sort(Manage.Utility.CompareByUniqueID); break;
            case PlayerSortType.NewPlayer: lst.Sort(Manage.Utility.CompareByUniqueID); lst.Reverse(); break;
            default: return true;
        }

        return false;
    }


    /// <summary>
    /// Changing the filter keeps the current slots and redraws with the stored price; lstPB becomes
    /// null when nothing matches.
    /// </summary>
    void OnClickFilter(int type)
    {
        filterType = (PositionFilterType)type;

        GetTargetPlayerList(filterType, out lstPB);

        uiScene.Apply(lstPB, targetPB, materialPB, targetNextPrice);
    }

    void OnClickSort(int type)
    {
        sortType = (PlayerSortType)type;

        // With no list there is nothing to sort, but the new type is already stored and applies at
        // the next rebuild.
        if (null == lstPB)
            return;


        SortPlayerList(sortType, ref lstPB);

        uiScene.Apply(lstPB, targetPB, materialPB, targetNextPrice);
    }

    /// <summary>
    /// Checks run in this order: both slots filled and the material unlocked, then cash for
    /// protection if chosen, then points for the enchant, then possibly a confirmation. A shortfall
    /// offers the shop instead of sending.
    /// </summary>
    void OnClickEnchant(bool protectPlayer)
    {
        if (true == CheckEnchantAbleState())
        {
            return;
        }

        EnchantPerData data = ManageEnchantPerTBL.GetData(targetPB.cardKind, targetPB.playerEnchant);
        if (protectPlayer && userBase.GetMoney(E_GAME_MONEY.eGM_CASH) < GetProtectCost(targetPB))
        {
            // The shop opens on tab 0 for missing cash and tab 1 for missing points, chosen by the
            // callbacks below.
            MessageBoxUI.Open(MsgType.OkCancel, OpenShop_Dia, NotiType.Notification, 0, 925548);
            return;
        }
        if (userBase.GetMoney(E_GAME_MONEY.eGM_POINT) < GetEnchantCost(targetPB))
        {
            MessageBoxUI.Open(MsgType.OkCancel, OpenShop_Gold, NotiType.Notification, 0, 925547);
            return;
        }

        // Sends at once when CheckOnEnchant allows it; otherwise OnEnchant sends the request after
        // the player confirms.
        if (CheckOnEnchant(protectPlayer))
        {
            sceneProtocol.OnSend_R_TEAMCARD_ENCHANT(targetPB.uniqueID, materialPB.uniqueID, (byte)(protectPlayer ? 1 : 0), GetProtectCost(targetPB));
        }
    }

    /// <summary>
    /// Shows an alert and returns true when enchanting cannot start.
    /// </summary>
    bool CheckEnchantAbleState()
    {
        if (null == targetPB)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925528);
            return true;
        }

        if (null == materialPB)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925529);
            return true;
        }

        if (true == materialPB.isLock)
        {
            MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 925530);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true, so the request is sent right away, when protection is bought, the target is at
    /// level 1 or the target has isEnchantSafeness set. Otherwise it opens an Ok/Cancel box and
    /// returns false.
    /// </summary>
    bool CheckOnEnchant(bool isProtect)
    {
        bool base10 = (targetPB.playerEnchant == 1) ? true : false;

        if (true == isProtect)
        {
            return true;
        }

        if (true == base10)
        {
            return true;
        }

        if (true == targetPB.isEnchantSafeness)
        {
            return true;
        }

        MessageBoxUI.Open(MsgType.OkCancel, 925554, OnEnchant);

        return false;
    }

    void OnEnchant(MsgID id)
    {
        if (MsgID.Ok == id)
        {
            // The confirmed path is always unprotected, so the flag is 0; the protect cost is
            // still sent.
            sceneProtocol.OnSend_R_TEAMCARD_ENCHANT(targetPB.uniqueID, materialPB.uniqueID, 0, GetProtectCost(targetPB));
        }
    }

    /// <summary>
    /// Enchant cost in points, read from the table row for the card kind and level. It is 0 when no
    /// row exists, which lets the points check in OnClickEnchant pass.
    /// </summary>
    int GetEnchantCost(PlayerBase pb)
    {
        EnchantPerData data = ManageEnchantPerTBL.GetData(pb.cardKind, pb.playerEnchant);
        if (null == data)
        {
            return 0;
        }

        return data.enchantMoney;
    }

    int GetProtectCost(PlayerBase pb)
    {
        return Club.Utility.Calcurate_EnchantCost(pb);
    }

    void OpenShop_Dia(MsgID msg)
    {
        if (MsgID.Ok == msg)
        {
            ShopPopUp.Open(SHOP_TYPE.ENCHANT, 0);
        }
    }

    void OpenShop_Gold(MsgID msg)
    {
        if (MsgID.Ok == msg)
        {
            ShopPopUp.Open(SHOP_TYPE.ENCHANT, 1);
        }
    }
    /// <summary>
    /// Opens the detail box only for a card that cardMgr still holds.
    /// </summary>
    private void OnClickPlayerDetail(int uID)
    {
        PlayerBase pb = cardMgr.FindCard(uID);
        if(pb != null)
        {
            PlayerDetailBoxUI playerDetail = PlayerDetailBoxUI.Open(uID, true, (byte)PLAYER_DETAIL_BOX_TYPE.ENCHANT,
                                                                    PlayerDetailBoxUI.Type.Defalut, 63);
            if (playerDetail != null)
            {

            }
        }
    }
}
