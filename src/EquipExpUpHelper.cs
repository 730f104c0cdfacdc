/*
 * Tracks how many of each experience item a player has chosen to spend on an equipment level-up.
 * Apply rebuilds the list from table rows. Each HelpItem pairs the table row, which gives exp per
 * unit, with the owned stack from ItemManager, or with a zero-count placeholder when none is
 * owned. Plus and minus move a per-item used count within the held count. A shared break flag
 * turns off isPlusEnable, addExps sums exp × used count, and UsedItems packages the counts to
 * spend.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipExpUpHelper
{
    public class HelpItem
    {
        public HelpItem(int _itemID)
        {
            // A missing table row leaves both itemTBLData and itemData null, so isValid is false.
            ItemTBLData tblData = ItemTBL.GetData(_itemID);
            SetData(tblData);
        }

        public HelpItem(ItemTBLData _itemTBLData)
        {
            SetData(_itemTBLData);
        }

        public ItemData itemData { get; private set; }

        public int itemID { get { return this.itemData != null ? this.itemData.nItemID : 0; } }

        public int uniqueID { get { return this.itemData != null ? this.itemData.nUniqueID : 0; } }

        public int holdCount { get { return this.itemData != null ? this.itemData.nStackCount : 0; } }

        public bool isValid { get { return this.itemData != null ? true : false; } }

        public ItemTBLData itemTBLData { get; private set; }

        public int itemNameID { get { return this.itemTBLData != null ? this.itemTBLData.itemName : 0; } }

        public int itemExp { get { return this.itemTBLData != null ? this.itemTBLData.itemEffectValue : 0; } }

        public bool isValidTBLData { get { return this.itemTBLData != null ? true : false; } }

        public int usedCount { get; private set; }

        /// <summary>
        /// For example, holding 5 with 2 used leaves 3.
        /// </summary>
        public int remainCount { get { return this.holdCount - this.usedCount; } }

        public bool isPlusBreak { get; private set; }

        public bool isPlusEnable { get { return (0 < this.remainCount && !this.isPlusBreak ? true : false); } }

        public bool isMinusEnable { get { return (0 < this.usedCount ? true : false); } }

        private void SetData(ItemTBLData _itemTBLData)
        {
            this.itemTBLData = _itemTBLData;

            if (_itemTBLData != null)
            {
                // Prefers the item the player actually owns, which carries the real stack count
                // and unique ID.
                this.itemData = Singleton<ItemManager>.Inst.GetItemByItemID(_itemTBLData.uID);

                if (this.itemData == null)
                    this.itemData = new ItemData(0, _itemTBLData.uID, 0, (int)_itemTBLData.effectCategory, _itemTBLData.itemEffectValue, _itemTBLData.itemFilter, false, 0, 0, 0);
            }

            // Used counts and the break flag start fresh whenever data is set.
            this.usedCount = 0;

            this.isPlusBreak = false;
        }

        public void Reset()
        {
            this.usedCount = 0;

            this.isPlusBreak = false;
        }

        /// <summary>
        /// Checks only the remaining count. The break flag is not checked here; it only affects
        /// isPlusEnable.
        /// </summary>
        public bool OnPlus()
        {
            if (0 < remainCount)
            {
                this.usedCount++;
                return true;
            }

            return false;
        }

        public bool OnMinus()
        {
            if (0 < this.usedCount)
            {
                this.usedCount--;
                return true;
            }

            return false;
        }

        public void OnPlusBreak(bool bActive)
        {
            this.isPlusBreak = bActive;
        }
    }

    /// <summary>
    /// Null until the first Apply. At, addExps and UsedItems need Apply to have run first.
    /// </summary>
    public List<HelpItem> items { get; private set; }

    public int addExps { get { return this.GetAddExpPoint(); } }

    public bool isValid { get { return (this.items != null && 0 < this.items.Count ? true : false); } }

    /// <summary>
    /// Any earlier used counts are discarded. Each entry is rebuilt by looking its ID up in the
    /// table again, not from the passed row itself.
    /// </summary>
    public void Apply(List<ItemTBLData> itemTBLlist)
    {
        this.Clear();

        foreach (ItemTBLData tblData in itemTBLlist)
        {
            this.items.Add(new HelpItem(tblData.uID));
        }
    }

    private void Clear()
    {
        if (this.items == null)
            this.items = new List<HelpItem>();

        this.items.Clear();
    }

    public HelpItem At(int index)
    {
        // Out-of-range indexes return null instead of throwing.
        if (index < 0 || this.items.Count <= index) return null;
        return this.items[index];
    }

    public HelpItem Find(int itemID)
    {
        if (this.items != null && 0 < this.items.Count)
        {
            foreach (HelpItem helpItem in this.items)
            {
                // The first entry with a matching item ID wins.
                if (helpItem.itemID == itemID) return helpItem;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the item even when the plus was refused; callers read the counts to see what
    /// happened.
    /// </summary>
    public HelpItem OnPlus(int itemID)
    {
        HelpItem helpItem = this.Find(itemID);
        if (helpItem != null) helpItem.OnPlus();
        return helpItem;
    }

    public HelpItem OnMinus(int itemID)
    {
        HelpItem helpItem = this.Find(itemID);
        if (helpItem != null) helpItem.OnMinus();
        return helpItem;
    }

    /// <summary>
    /// For example, an item worth 100 exp used 3 times plus one worth 50 used twice gives 400.
    /// </summary>
    private int GetAddExpPoint()
    {
        int expVal = 0;

        foreach (HelpItem item in this.items)
        {
            expVal += (item.itemExp * item.usedCount);
        }

        return expVal;
    }

    public void OnPlusBreak(bool bActive)
    {
        if (this.items != null && 0 < this.items.Count)
        {
            foreach (HelpItem helpItem in this.items)
            {
                helpItem.OnPlusBreak(bActive);
            }
        }
    }

    public List<ItemData> UsedItems()
    {
        // 3 is only the starting capacity; the list grows as needed.
        List<ItemData> outItems = new List<ItemData>(3);

        foreach (HelpItem helpItem in this.items)
        {
            // Only items that are both used and actually owned (non-zero unique ID) are sent. Each
            // is rebuilt carrying just its unique ID, item ID and used count.
            if (0 < helpItem.usedCount && 0 < helpItem.uniqueID) 
                outItems.Add(new ItemData(helpItem.uniqueID, helpItem.itemID, helpItem.usedCount, 0, 0, 0, false, 0, 0, 0));
        }

        return outItems;
    }
}
