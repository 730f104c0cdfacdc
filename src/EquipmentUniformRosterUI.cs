/*
 * Shows one roster's uniform slot: the roster name, the equipped uniform's icon and buff text, a
 * remaining-time countdown and a lock overlay. Apply stores the roster number, lock and selection
 * state and loads the equipped uniform from ItemManager. It then redraws through OnRoster and
 * SetUniform; Refresh reloads only the item and RefreshRoster changes only the selection. Update
 * polls the remaining time every frame and raises onEndItem once ItemManager reports the item has
 * ended. A click on an unselected slot reports rosterNo through onClickRoster. A click on the
 * selected locked slot opens a purchase confirmation whose Ok path checks both currency costs
 * before sending a roster purchase request.
 */
using Manage;
using System;
using UnityEngine;

public class EquipmentUniformRosterUI : UIBase
    {

        public Action<int> onClickRoster;
        public Action<ItemData> onEndItem;
        [SerializeField]
        UIPanel panel;
        [SerializeField]
        UILabel label_Roster;
        [SerializeField]
        UILabel label_Time;
        [SerializeField]
        UITexture texture_Uniform;
        [SerializeField]
        UILabel label_Buff;
        [SerializeField]
        UILabel label_Uniform;

        [SerializeField]
        GameObject go_HideBG;

        [SerializeField]
        GameObject goNone;
        [SerializeField]
        UILabel label_Lock;
        /// <summary>
        /// Set from table row 2 in OnClickRoster and read again by OnMsgRosterAdd after the
        /// confirmation; a zero price in the table is stored as -1.
        /// </summary>
        private int rosterAddCashCost;
        private int rosterAddMoneyCost;

        /// <summary>
        /// The getter returns 0 when no panel is assigned. OnRoster sets 3 for the selected slot
        /// and 2 for the other, so the selected slot draws above it.
        /// </summary>
        int depth
        {
            get { return panel != null ? panel.depth : 0; }
            set { panel.depth = value; }
        }

        public int rosterNo { get; private set; }
        public bool isLock { get; private set; }
        public bool isSelect { get; private set; }

        /// <summary>
        /// 0 means no uniform is held, which is what a locked slot always reports.
        /// </summary>
        public int invenID
        {
            get { return itemData == null ? 0 : itemData.nUniqueID; }
        }
        public ItemData itemData { get; private set; }

        ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }

        private void Update()
        {
            // Locked or empty slots keep the static text that SetUniform wrote.
            if (itemData==null || isLock)
                return;

            bool isEndItem = false;
            // ItemManager returns the countdown text and, through isEndItem, whether the item has
            // run out; the label is rewritten on every frame.
            UIUtil.SetLabel(label_Time, itemMgr.GetRemainString(itemData.nUniqueID, out isEndItem));
            if (isEndItem == true)
            {
                if(onEndItem != null)
                {
                    onEndItem(itemData);
                }
            }
        }

        public void Apply(int rosterNo, bool isLock, bool isSelect)
        {
            this.rosterNo = rosterNo;
            this.isLock = isLock;
            // A locked slot never holds an item, so invenID reads 0.
            this.itemData = isLock ? null : Singleton<ItemManager>.Inst.GetUniformItemByRosterNo(rosterNo);
            this.isSelect = isSelect;

            // OnRoster already calls SetUniform; the final call redraws once more after the roster
            // name is set.
            OnRoster();
            SetRotserName();
            SetUniform();
        }

        public void Refresh(bool isLock)
        {
            this.isLock = isLock;
            // Keeps rosterNo and isSelect and repeats Apply's item lookup.
            this.itemData = isLock ? null : Singleton<ItemManager>.Inst.GetUniformItemByRosterNo(rosterNo);

            SetUniform();
        }
        public void RefreshRoster(bool isSelect)
        {
            this.isSelect = isSelect;
            OnRoster();

        }

        void SetRotserName()
        {
            // The default roster passes "A" to format 929002, and every other roster passes "B".
            UIUtil.SetLabel(label_Roster,Roster.defRosterNo==rosterNo ? 
                Utility.GetStringFormat(929002, "A"): Utility.GetStringFormat(929002,"B"));
        }

        void SetUniform()
        {
            // Locking hides every uniform widget; SetActiveUniformUIs also updates the lock
            // overlay in both branches.
            if (isLock == true)
            {

                SetActiveUniformUIs(false);

                return;
            }
            SetActiveUniformUIs(true);

            string name = string.Empty;

            // With no uniform equipped, the icon comes from TeamListTBL for the user's current
            // team.
            if (itemData == null)
            {

                UIUtil.SetLabel(label_Time, 929003);
                UIUtil.SetTexture(texture_Uniform, Utility.GetItemIcon(TeamListTBL.GetData(Singleton<UserBase>.Inst.TeamID).teamUniformIcon));

                UIUtil.SetLabel(label_Buff, 929086);
                name = Utility.GetString(929054);
            }
            else
            {

                UIUtil.SetLabel(label_Time, 929003);
                UIUtil.SetTexture(texture_Uniform, Utility.GetItemIcon(itemData.nItemID));

                UniformBuffData buffData = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);
                // The format is chosen by isCondition, 929010 when true and 929146 otherwise, and
                // both receive buffData.Value.
                UIUtil.SetLabel(label_Buff, Utility.GetStringFormat( buffData.isCondition ? 929010 : 929146, buffData.Value));
                name = buffData.GetName();

            }
            // The name label is written only for the selected slot, so an unselected slot keeps
            // whatever text it had before.
            if (isSelect)
            {
                UIUtil.SetLabel(label_Uniform, name);
            }
        }
        void OnRoster()
        {
            // For example, when selected the depth is 3 and go_HideBG is hidden; when unselected
            // the depth is 2 and go_HideBG is shown.
            depth = isSelect ? 3: 2;

            UIUtil.SetActive(go_HideBG, isSelect ? false : true);
            SetUniform();

        }
        void OnLockRoster()
        {
            // The default roster never touches the lock overlay; for any other roster, goNone
            // follows isLock.
            if(Roster.defRosterNo != rosterNo)
            {
                UIUtil.SetLabel(label_Lock, 929069);
                UIUtil.SetActive(goNone, isLock);
            }
        }
        void SetActiveUniformUIs(bool isActive)
        {
            OnLockRoster();
            UIUtil.SetActive(label_Time, isActive);
            UIUtil.SetActive(label_Buff, isActive);
            UIUtil.SetActive(label_Uniform, isActive);
            UIUtil.SetActive(texture_Uniform, isActive);
        }

        public void OnClickRoster()
        {
            // On the selected slot, the click only does anything when the slot is locked.
            if (isSelect)
            {
                if(isLock)
                {
                    AppSound.PlayUISound(UIEffectSound.Ok);

                    // Prices come from row 2 of ManageRosterAddTBL; if that row is missing, the
                    // click ends silently after the sound.
                    ManageRosterAddData data = ManageRosterAddTBL.GetData(2);
                    if (data == null)
                    {
                        return;
                    }

                    // For example, rosterAddCash 0 becomes -1 and is passed to the box as nCash.
                    rosterAddCashCost = data.rosterAddCash == 0 ? -1 : data.rosterAddCash; 
                    rosterAddMoneyCost =data.rosterAddMoney == 0 ? -1 : data.rosterAddMoney;

                    MessageBoxUI.Open(MsgType.OkCancel, OnMsgRosterAdd, NotiType.Notification, 925001, 925237, nCash: rosterAddCashCost,  nGold: rosterAddMoneyCost);
                }
                return;
            }
            AppSound.PlayUISound(UIEffectSound.MenuSelect);

            if (onClickRoster != null)
            {
                onClickRoster(rosterNo);
                
            }
        }

        void OnMsgRosterAdd(MsgID id)
        {
            if(id != MsgID.Ok)
            {
                return;
            }

            // Money is checked before cash, and either failure returns without sending any
            // request.
            if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_POINT, rosterAddMoneyCost) == false)
            {
                return;
            }
            if (Manage.App.Utility.IsValidByMoney(E_GAME_MONEY.eGM_CASH, rosterAddCashCost) == false)
            {
                return;
            }
            OnClickRosterAdd();
        }

        void OnClickRosterAdd()
        {
            // When Roster.IsAddable is false, the alert 921170 is shown and no request is sent.
            if (Roster.IsAddable() == false)
            {
                MessageBoxUI.Open(MsgType.Ok, null, NotiType.Alert, 0, 921170);
                return;
            }
            // The request asks for the roster number one past the current count, so a count of 1
            // requests roster 2.
            Net.GProtocol.OnSend_R_ROSTER_PURCHASE(Singleton<RosterManager>.Inst.rosterCount + 1);
        }
}
