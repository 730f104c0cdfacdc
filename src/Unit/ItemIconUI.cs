/*
 * Draws an item's icon texture and up to three option badges from its item table row, and forwards
 * tip, break and click events to callbacks set by an owner such as ItemUnitUI. Apply picks a
 * layout: player-equip items show only the equip badge with a grade icon, and all other items show
 * the top and bottom badges filled from the row's option data. Badge visibility follows the
 * optionEnable flag, but every badge in the chosen layout is filled either way.
 */
using System;
using UnityEngine;

namespace Unit
{
    public class ItemIconUI : UIBase
    {
        private const int OPTION_TOP = 0;
        private const int OPTION_BOTTOM = 1;
        private const int OPTION_EQUIP = 2;
        private const int MAX = 3;
        [SerializeField]
        private UITexture texture_Icon;
        /// <summary>
        /// Index 0 is the top badge, 1 the bottom badge and 2 the equip badge, matching the
        /// constants above. Apply needs at least three entries; with fewer it stops after drawing
        /// the texture.
        /// </summary>
        [SerializeField]
        private Option[] option;
        [SerializeField]
        private GameObject goTipRoot;
        [SerializeField]
        private Collider collider;
        public Action<GameObject> onActive;
        public Action onBreak;
        public Action onClick;

        public void Apply(int itemID, bool optionEnable = false)
        {
            this.Apply(Manage.Utility.GetItemData(itemID), optionEnable);
        }

        public void Apply(ItemTBLData tblData, bool optionEnable)
        {
            // An unknown id gives a null row, which leaves the icon and the badges as they were.
            if (tblData == null)
                return;
            this.Apply_Texture(tblData.itemIcon);
            if (this.option == null || this.option.Length < 3)
                return;
            // Both conditions must hold. An equip-filter item whose effect category is not player
            // equipment still gets the top and bottom badges.
            if (this.Check_EquipItem(tblData))
            {
                this.Active_Option(0, false);
                this.Active_Option(1, false);
                this.Active_Option(2, optionEnable);
                this.Apply_Option(2, tblData);
            }
            else
            {
                this.Active_Option(2, false);
                this.Active_Option(0, optionEnable);
                this.Apply_Option(0, tblData);
                this.Active_Option(1, optionEnable);
                this.Apply_Option(1, tblData);
            }
        }

        private void Apply_Texture(int iconID)
        {
            UIUtil.SetTexture(this.texture_Icon, Manage.Utility.GetItemIcon(iconID), false);
        }

        private bool Check_EquipItem(ItemTBLData tblData)
        {
            return tblData.filter == ITEM_FILTER.Equip && tblData.effectCategory == ITEM_EFFECT_CATEGORY.PlayerEquip;
        }

        private void Active_Option(int type, bool active)
        {
            // A null entry is skipped instead of being dereferenced.
            if (this.option[type] == null)
                return;
            this.option[type].SetActive(active);
        }

        private void Apply_Option(int type, ItemTBLData tblData)
        {
            switch (type)
            {
                case 0:
                    if (this.option[type] == null)
                        break;
                    this.option[type].Apply(tblData.optionTop.image, tblData.optionTop.type, tblData.optionTop.value);
                    break;
                case 1:
                    if (this.option[type] == null)
                        break;
                    this.option[type].Apply(tblData.optionBottom.image, tblData.optionBottom.type, tblData.optionBottom.value);
                    break;
                case 2:
                    if (this.option[type] == null)
                        break;
                    // Type and value are passed as null, so only the grade sprite carries content
                    // on the equip badge.
                    this.option[type].ApplyEquip(Manage.Utility.GetEquipGradeIconName(tblData), null, null);
                    break;
            }
        }

        public void OnActive()
        {
            if (this.onActive == null)
                return;
            // Falls back to this icon's own GameObject when no tip anchor is assigned, so the
            // listener always receives an anchor.
            this.onActive(null != this.goTipRoot ? this.goTipRoot : this.gameObject);
        }

        public void OnBreak()
        {
            if (this.onBreak == null)
                return;
            this.onBreak();
        }

        public void OnClickItem()
        {
            if (this.onClick == null)
                return;
            this.onClick();
        }

        public void SetCollider(bool enable)
        {
            // With no collider assigned, the call does nothing.
            if (!(null != this.collider))
                return;
            this.collider.enabled = enable;
        }

        [Serializable]
        public class Option
        {
            [SerializeField]
            private GameObject root;
            [SerializeField]
            private UISprite sprite_BG;
            [SerializeField]
            private UILabel label_Type;
            [SerializeField]
            private UILabel label_Value;

            public void SetActive(bool active)
            {
                UIUtil.SetActive(this.root, active);
            }

            public void ApplyEquip(string bg, string optionType, string value)
            {
                Equip.Utility.SetEquipGrade(this.sprite_BG, this.CheckEmpty(bg) ? string.Empty : bg, false);
                UIUtil.SetLabel(this.label_Type, this.CheckEmpty(optionType) ? string.Empty : optionType, null);
                UIUtil.SetLabel(this.label_Value, this.CheckEmpty(value) ? string.Empty : value, null);
            }

            public void Apply(string bg, string optionType, string value)
            {
                UIUtil.SetSprite(this.sprite_BG, this.CheckEmpty(bg) ? string.Empty : bg, false);
                UIUtil.SetLabel(this.label_Type, this.CheckEmpty(optionType) ? string.Empty : optionType, null);
                UIUtil.SetLabel(this.label_Value, this.CheckEmpty(value) ? string.Empty : value, null);
            }

            private bool CheckEmpty(string data)
            {
                // A value of exactly "0" counts as no data and is replaced with an empty string.
                // For example, an option value of "0" shows a blank label instead of "0".
                return string.Compare("0", data) == 0;
            }
        }
    }
}
