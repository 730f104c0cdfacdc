/*
 * Shows one roster's uniform with a selection toggle and an unequip button. Apply marks the slot
 * as used or unused from the lock flag and loads the equipped uniform from ItemManager. It then
 * shows either the "none" group or the uniform group, filled by SetUniformInfo. Update polls the
 * remaining time each frame and raises onEndItem when the item ends. OnClickUnEquip reports the
 * roster number and inventory ID through onUnEquip, and OnClickSelect toggles the selection and
 * notifies onSelect.
 */
using Manage;
using System;
using UnityEngine;

    public class RosterUniformUI :UIBase
    {
        public Action onSelect;
        public Action<int, int> onUnEquip;
        public Action<ItemData> onEndItem;

        [SerializeField] GameObject group_select;
        [SerializeField] UILabel label_roster;
        [SerializeField] UILabel label_time;
        [SerializeField] GameObject group_uniform;
        [SerializeField] UITexture texture_uniform;
        [SerializeField] UILabel label_uniform;
        [SerializeField] UILabel label_buffValue;
        [SerializeField] UIButton button_unequip;
        [SerializeField] GameObject group_none;
        [SerializeField] UILabel label_noneDesc;

        ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }

        public bool isUsed { get; private set; }

        public int rosterNo { get; private set; }

        public ItemData itemData  { get; private set; }

        public int invenID { get { return itemData == null ? 0 : itemData.nUniqueID; } }

        public bool isSelect { get; private set; }

        public override void Init()
        {
            base.Init();
        }

        public override void Clear()
        {
            base.Clear();
        }

        /// <summary>
        /// isLock defaults to false; a locked slot is marked unused and holds no item.
        /// </summary>
        public void Apply(int rosterNo, bool isLock = false)
        {
            this.isUsed = !isLock;
            this.rosterNo = rosterNo;
            this.itemData = isLock == true ? null : itemMgr.GetUniformItemByRosterNo(rosterNo);
            // Every Apply resets the slot to selected, so group_select is shown on any used slot.
            isSelect = true;

            SetRosterName();

            // An unused slot shows only the none group with text 929015, disables unequip and dims
            // the roster label to a grey of 0.2588235 in each channel.
            if (this.isUsed == false)
            {
                UIUtil.SetActive(group_select, false);
                UIUtil.SetActive(group_uniform, false);
                UIUtil.SetActive(group_none, true);

                UIUtil.SetLabel(label_noneDesc, 929015);
                UIUtil.SetButtonEnable(button_unequip, false);

                label_roster.color = new Color(0.2588235f, 0.2588235f, 0.2588235f);
            }
            else
            {
                UIUtil.SetActive(group_select, isSelect);
                UIUtil.SetActive(group_uniform, true);
                UIUtil.SetActive(group_none, false);
                UIUtil.SetButtonEnable(button_unequip, true);

                label_roster.color = Color.white;

                SetUniformInfo();
            }
        }

        void SetRosterName()
        {
            if (this.rosterNo == Roster.defRosterNo)
            {
                UIUtil.SetLabel(label_roster, Utility.GetStringFormat(929002, "A"));
            }
            else
            {
                UIUtil.SetLabel(label_roster, Utility.GetStringFormat(929002, "B"));
            }
        }

        void SetUniformInfo()
        {
            // With no uniform, the unequip button is disabled and the team's default icon is
            // shown.
            if (itemData == null)
            {
                UIUtil.SetButtonEnable(button_unequip, false);
                UIUtil.SetLabel(label_buffValue, 929086);
                UIUtil.SetLabel(label_time, 929003);
                UIUtil.SetLabel(label_uniform, 929054);
                UIUtil.SetTexture(texture_uniform, Utility.GetItemIcon(TeamListTBL.GetData(Singleton<UserBase>.Inst.TeamID).teamUniformIcon));
            }
            else
            {
                UIUtil.SetButtonEnable(button_unequip, true);

                UniformBuffData buffData = ManageUniformSpecTBL.GetBuffInfo(itemData.nItemEffValue);
                UIUtil.SetLabel(label_buffValue, Utility.GetStringFormat( buffData.isCondition ? 929010 : 929146, buffData.Value));
                UIUtil.SetLabel(label_uniform, buffData.GetName());
                UIUtil.SetTexture(texture_uniform, Utility.GetItemIcon(itemData.nItemID));
            }
        }

        void Update()
        {
            // Unused or empty slots get no countdown.
            if (this.itemData == null || isUsed == false)
                return;

            bool isEndItem = false;
            UIUtil.SetLabel(label_time, itemMgr.GetRemainString(itemData.nUniqueID, out isEndItem));

            if (isEndItem == true)
            {
                if (onEndItem != null)
                {
                    onEndItem(itemData);
                }
            }
        }

        public void OnClickUnEquip()
        {
            AppSound.PlayUISound(UIEffectSound.Ok);

            // Expects a positive inventory ID, which holds only while itemData is set.
            App.Utility.Assert(0 < invenID);
            if (onUnEquip != null)
            {
                onUnEquip(rosterNo, invenID);
            }
        }

        public void OnClickSelect()
        {
            // group_none is active exactly when Apply treated the slot as unused, so its
            // visibility serves as the lock check here.
            if (group_none.activeSelf == true)
            {
                MessageBoxUI.Open(MsgType.Ok, 929069);
                return;
            }
            
            // onSelect receives no arguments, so listeners must read isSelect to learn the new
            // state.
            isSelect = !isSelect;
            UIUtil.SetActive(group_select, isSelect);

            if (onSelect != null)
            {
                onSelect();
            }
        }
    }
