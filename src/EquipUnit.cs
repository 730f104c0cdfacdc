/*
 * Tracks one equipment slot: the equipment table entry, a single-count item built for it, and that
 * entry's set data when the entry belongs to a set. Set fills these from an equip ID or from a
 * ready entry. A missing entry or a non-positive ID falls back to Reset, which clears every field.
 */
using UnityEngine;

public class EquipUnit {
    public EquipUnit() {
        Reset();
    }

    public int uniqueID { get; private set; }
    public int equipID { get; private set; }
    public PlayerEquipData equipData { get; private set; }

    public ItemUnitEx itemUnit { get; private set; }    

    public EquipSetData setData { get; private set; }
    public int setID { get { return setData != null ? setData.uID : 0; } }

    /// <summary>
    /// 아이템ID, 장착자체가 안되는건 0을 반환 한다.
    /// </summary>
    public int itemID { get { return itemUnit != null ? itemUnit.itemID : 0; } }

    /// <summary>
    /// 장착여부
    /// </summary>
    public bool isEquip { get { return equipData != null && itemUnit != null && itemUnit.isValid ? true : false; } }

    /// <summary>
    /// 세트장착여부
    /// </summary>
    public bool isSetEquip { get { return setData != null ? true : false; } }

    /// <summary>
    /// 소멸시
    /// </summary>
    public void OnDestroy() {
        Reset();
    }

    public EquipUnit Clone() {
        EquipUnit clone = new EquipUnit();
        clone.uniqueID = uniqueID;
        clone.equipID = equipID;
        clone.equipData = equipData;

        if (itemUnit != null) {
            clone.itemUnit = itemUnit.Clone();
        }

        return clone;
    }

    public void Set(int itemID, int equipID) {
        // Non-positive IDs reset the slot without a table lookup; a positive ID whose lookup
        // yields null also ends in Reset through the other overload.
        if (0 < equipID) {
            PlayerEquipData data = EquipListTBL.GetData(equipID);
            Set(itemID, data);
        }
        else {
            Reset();
        }        
    }

    public void Set(int itemID, PlayerEquipData equipData) {
        if (equipData != null) {
            this.equipID = equipData.uniqueID;
            this.equipData = equipData;

            // The item is always created with a count of 1 and replaces any earlier item; uniqueID
            // keeps its previous value.
            itemUnit = new ItemUnitEx(itemID, 1);
            setData = equipData.isSetEquip ? EquipSetTBL.GetData(equipData.setID) : null;
        }
        else {
            Reset();
        }
    }

    /// <summary>
    /// 초기화
    /// </summary>
    public void Reset() {
        uniqueID = 0;
        equipID = 0;
        setData = null;
        equipData = null;
        itemUnit = null;
    }
}
