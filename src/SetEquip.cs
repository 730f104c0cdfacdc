/*
 * Pairs an equipment-set ID with its set unit data. isEffect, isValid and addStats fall back to
 * false, false and null when that data is absent, and otherwise read through to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetEquip {
    public SetEquip(int _setID, EquipSetUnit setUnitData) {
        this.setID = _setID;
        this.setUnitData = setUnitData;
    }

    public EquipSetUnit setUnitData { get; private set; }
    public int setID { get; private set; }

    /// <summary>
    /// 효과중
    /// </summary>
    public bool isEffect { get { return setUnitData != null ? setUnitData.isEffect : false; } }
    public bool isValid { get { return setUnitData != null ? true : false; } }
    public List<AddStatData> addStats { get { return isValid ? setUnitData.accAddStats : null; } }
}
