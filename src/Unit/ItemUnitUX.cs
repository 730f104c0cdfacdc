/*
 * Pairs a root object with an ItemUnitUI built under it from a prefab, and forwards item, colour
 * and name-visibility calls to that unit. Init creates the unit only once, and Apply can hide the
 * root when the item is invalid.
 */
using System;
using UnityEngine;

namespace Unit
{
    [Serializable]
    public struct ItemUnitUX
    {
        public GameObject goItemRoot;
        public ItemUnitUI gcItemUnit;

        public void Init(UIResc rcItem, bool active)
        {
            // An existing unit is kept. This overload neither recreates it nor changes its
            // tooltip.
            if (!(this.gcItemUnit == null))
                return;
            this.gcItemUnit = UIBase.MakeUI<ItemUnitUI>(this.goItemRoot, rcItem, active, false);
        }

        public void Init(UIResc rcItem, ItemUnitUI.ToolTip tooltip = null)
        {
            if (this.gcItemUnit == null)
                this.gcItemUnit = UIBase.MakeUI<ItemUnitUI>(this.goItemRoot, rcItem, true, false);
            if (!(this.gcItemUnit != null))
                return;
            this.gcItemUnit.SetToolTip(tooltip, false);
        }

        public void Apply(ItemUnit item, bool check = true, bool enableOption = false)
        {
            if (this.gcItemUnit == null)
                return;
            if (check)
                this.goItemRoot.SetActive(item.isValid);
            // Checks the root's own active flag, so with check false a root that is already hidden
            // still skips the update.
            if (!this.goItemRoot.activeSelf)
                return;
            this.gcItemUnit.Apply(item, enableOption);
        }

        public void SetStringColor(Color _color)
        {
            this.gcItemUnit.SetStringColor(_color);
        }

        public void ActiveName(bool bActive)
        {
            this.gcItemUnit.ActiveName(bActive);
        }
    }
}
