/*
 * Wraps one owned piece of equipment and resolves its table rows in a chain. The item ID gives the
 * item row, whose effect value is the equipment-list ID for the equipment row. That row's grade
 * selects the grade row, and its grade plus equip type select the parts row. Every derived
 * property reads whichever rows were found and falls back to 0, an empty string, "-" or Max when a
 * row is missing. Experience is stored raw and clamped to the parts row's cap when read. The
 * static comparers combine grade, clamped exp, equip type and unique ID into sort orders for
 * List.Sort.
 */
using UnityEngine;
using System;

public enum EquipType
{
    Bat = 1,
    Pitching_Glove = 2,
    Batting_Glove = 3,
    Uniform = 4,
    UnderShirt = 5,
    Shin_Guard = 6,
    Mask = 7,
    Catcher_Mitt = 8,
    InField_Mitt = 9,
    Outfield_Mitt = 10,
    First_Bace_Mitt = 11,
    Spikes = 12,
    BatterGoggles = 13,
    /// <summary>
    /// From here on the members take implicit values counting on from 13, so this one is 14 and Max
    /// ends up as 27. Inserting a member shifts every later value.
    /// </summary>
    BatterGlove,
    BatterDefGlove,
    BatterGuard,
    ElbowGuard,
    AnkleGuard,
    BatterSpikes,
    BatterNecklace,
    PitcherGoggles,
    PitcherBubblegum,
    PitcherNecklace,
    PitcherGlove,
    PitcherRosinbag,
    PitcherSpikes,
    Max
}

public class EquipBase
{
    /// <summary>
    /// The raw experience as last passed to SetExp. Readers go through exp, which clamps it to
    /// maxExpPoint.
    /// </summary>
    private int expReal;

    /// <summary>
    /// The unique ID is assigned before the tables are resolved. playerUniqueID keeps its default
    /// of 0, so a new instance reads as not equipped.
    /// </summary>
    public EquipBase(int _uID, int _itemID, int _exp = 0, byte _transcendCount = 0)
    {
        this.uniqueID = _uID;
        SetEquipBase(_itemID, _exp, _transcendCount);
    }

    // main 
    public int uniqueID { get; set; }
    public int playerUniqueID { get; set; }


    /// <summary>
    /// Any positive player ID counts as equipped. UnEquip writes 0 to release the equipment.
    /// </summary>
    public bool isEquip { get { return (0 < this.playerUniqueID ? true : false); } }

    // 장비아이템========
    public ItemTBLData itemData { get; private set; }
    /// <summary>
    /// Read back from the resolved row, so an ID with no table row reads as 0 here even though a
    /// positive ID was passed in.
    /// </summary>
    public int itemID { get { return this.itemData != null ? this.itemData.uID : 0; } }
    public int nameID { get { return this.itemData != null ? this.itemData.itemName : 0; } }
    /// <summary>
    /// SetItemID uses this value as the key into the equipment list.
    /// </summary>
    public int itemEffValue { get { return this.itemData != null ? this.itemData.itemEffectValue : 0; } }
    public bool isItem { get { return this.itemData != null ? true : false; } }


    // 장비데이터========
    public PlayerEquipData equipData { get; private set; }
    public int equipID { get { return this.equipData != null ? this.equipData.uniqueID : 0; } }
    public int equipType { get { return this.equipData != null ? this.equipData.equipType : 0; } }
    /// <summary>
    /// Max is the fallback when there is no equipment row, so Max doubles as "no type".
    /// </summary>
    public EquipType enum_EquipType { get { return this.equipData != null ? this.equipData.enum_EquipType : EquipType.Max; } }
    public int grade { get { return this.equipData != null ? this.equipData.grade : 0; } }
    public string gradeIcon { get { return this.equipData != null ? this.equipData.gradeIcon : string.Empty; } }
    public int setID { get { return this.equipData != null ? this.equipData.setID : 0; } }
    public bool isSetEquip { get { return this.equipData != null ? this.equipData.isSetEquip : false; } }


    // 장비등급========
    public EquipGradeData gradeData { get; private set; }
    public string gradeName { get { return this.gradeData != null ? this.gradeData.gradeName : "-"; } }
    /// <summary>
    /// True only when a grade row exists and its next grade is 0. A missing grade row reads as
    /// false.
    /// </summary>
    public bool isTranscendMax { get { return this.gradeData != null ? (this.gradeData.gradeEquipNext == 0 ? true : false) : false; } }


    // 트랜센드========
    public EquipPartsGradeData partsData { get; private set; }
    public int maxExpPoint { get { return this.partsData != null ? this.partsData.maxExpPoint : 0; } }
    public int addExpPoint { get { return this.partsData != null ? this.partsData.addExpPoint : 0; } }


    // 타입체크
    public bool isPitcher { get { return this.equipData.isPitcher; } }
    public bool isBatter { get { return this.equipData.isBatter; } }

    public bool isEQData { get { return this.equipData != null ? true : false; } }
    /// <summary>
    /// Clamps the raw value to the cap. With a cap of 100, a raw 130 reads as 100 and a raw 40
    /// reads as 40. With no parts row the cap is 0, so any positive raw value reads as 0.
    /// </summary>
    public int exp { get { return (this.maxExpPoint < this.expReal ? this.maxExpPoint : this.expReal); } }
    /// <summary>
    /// A fraction from 0 to 1, for example exp 40 over cap 100 gives 0.4. It is 0 when exp is 0 or
    /// there is no parts row, so it never divides by a zero cap.
    /// </summary>
    public float expAmount { get { return (0 < this.exp && this.partsData != null ? (float)this.exp / (float)this.partsData.maxExpPoint : 0.0f); } }
    public int expPrecent { get { return this.GetExpPercent(this.expAmount); } }
    public byte transcend { get; set; }
    /// <summary>
    /// Ready to transcend once the clamped exp has reached the cap and the grade still has a next
    /// grade. Because exp is clamped, reaching exactly the cap is the case that triggers it.
    /// </summary>
    public bool isTranscend { get { return (this.partsData != null && this.partsData.maxExpPoint <= this.exp && !this.isTranscendMax ? true : false); } }
    public bool isValid { get { return (this.isItem && this.isEQData); } }

    /// <summary>
    /// Only uniqueID and itemID are compared; exp, transcend and owner are ignored.
    /// </summary>
    public bool IsEqual(EquipBase item)
    {
        if (item.uniqueID != this.uniqueID) return false;
        if (item.itemID != this.itemID) return false;

        return true;
    }

    /// <summary>
    /// Re-resolves all table rows from the new item ID, then replaces the raw exp and the transcend
    /// count.
    /// </summary>
    public void SetEquipBase(int _itemID, int _exp = 0, byte _transcendCount = 0)
    {
        this.SetItemID(_itemID);
        this.SetExp(_exp);
        this.transcend = _transcendCount;
    }

    /// <summary>
    /// The order matters: the equipment row must be set before the grade and parts rows, because
    /// both read grade and equipType from it. A non-positive item ID clears every row.
    /// </summary>
    private void SetItemID(int _itemID)
    {
        this.itemData = (0 < _itemID ? ItemTBL.GetData(_itemID) : null);

        this.SetEquipID(this.isItem ? this.itemEffValue : 0);

        this.SetEquipGrade();

        this.SetPartsData();
    }

    private void SetEquipID(int _equipID)
    {
        this.equipData = (0 < _equipID ? EquipListTBL.GetData(_equipID) : null);
    }

    private void SetEquipGrade()
    {
        if (0 < this.grade)
            this.gradeData = EquipGradeTBL.GetData(this.grade);
        else
            this.gradeData = null;
    }

    /// <summary>
    /// The parts row needs both a positive grade and a positive equip type; otherwise maxExpPoint
    /// and addExpPoint read 0.
    /// </summary>
    private void SetPartsData()
    {
        if (0 < this.grade && 0 < this.equipType)
            this.partsData = EquipPartsGradeTBL.GetData(this.grade, this.equipType);
        else
            this.partsData = null;
    }

    /// <summary>
    /// Both powers of ten are 1, so this is value × 100 truncated toward zero. For example 0.456
    /// gives 45.6, then 45.
    /// </summary>
    private int  GetExpPercent(float value)
    {
        float percent = value * (float)Math.Pow(10, 0) * (float)100;

        int outNum = (int)percent;

        double temp = Math.Pow(10, 0);

        double outVal = outNum * temp; // 버림

        return (int)outVal;
    }

    public void SetExp(int _exp)
    {
        this.expReal = _exp;
    }

    public void SetTranscend(byte _transcend)
    {
        this.transcend = _transcend;
    }

    /// <summary>
    /// Ascending by uniqueID and nothing else.
    /// </summary>
    public static int CompareLatest(EquipBase left, EquipBase right)
    {
        return CompareUniqueID(left, right);
    }

    /// <summary>
    /// Higher grade first, then higher exp, then lower equip type, then lower uniqueID. For example
    /// grade 5 sorts before grade 3, and between two grade-5 items, exp 80 sorts before exp 20.
    /// </summary>
    public static int CompareHigh(EquipBase left, EquipBase right)
    {
        int compareValue = CompareGrade(left, right);
        if (compareValue == 0)
            compareValue = CompareExp(left, right);
        if (compareValue == 0)
            compareValue = CompareEquipType(left, right);
        if (compareValue == 0)
            compareValue = CompareUniqueID(left, right);

        return compareValue;
    }

    public static int CompareLow(EquipBase left, EquipBase right)
    {
        // Passing the arguments swapped makes grade ascending. Exp stays descending as in
        // CompareHigh.
        int compareValue = CompareGrade(right, left);
        if (compareValue == 0)
            compareValue = CompareExp(left, right);
        if (compareValue == 0)
            compareValue = CompareEquipType(left, right);
        if (compareValue == 0)
            compareValue = CompareUniqueID(left, right);

        return compareValue;
    }

    /// <summary>
    /// Lower equip type first, then the same tie-breaks as CompareHigh: grade descending, exp
    /// descending, uniqueID ascending.
    /// </summary>
    public static int CompareType(EquipBase left, EquipBase right)
    {
        int compareValue = CompareEquipType(left, right);
        if (compareValue == 0)
            compareValue = CompareGrade(left, right);
        if (compareValue == 0)
            compareValue = CompareExp(left, right);
        if (compareValue == 0)
            compareValue = CompareUniqueID(left, right);

        return compareValue;
    }

    /// <summary>
    /// Returns -1 when left has the higher grade, so higher grades sort first. This reads equipData
    /// directly, so both sides need an equipment row.
    /// </summary>
    private static int CompareGrade(EquipBase left, EquipBase right)
    {
        if (left.equipData.grade > right.equipData.grade)
            return -1;
        if (left.equipData.grade < right.equipData.grade)
            return 1;
        return 0;
    }

    private static int CompareEquipType(EquipBase left, EquipBase right)
    {
        if (left.equipData.equipType > right.equipData.equipType)
            return 1;
        if (left.equipData.equipType < right.equipData.equipType)
            return -1;
        return 0;
    }

    /// <summary>
    /// Compares the clamped exp, not the raw value, so two items over the same cap tie here.
    /// </summary>
    private static int CompareExp(EquipBase left, EquipBase right)
    {
        if (left.exp < right.exp)
            return 1;
        if (left.exp > right.exp)
            return -1;
        return 0;
    }

    /// <summary>
    /// The last tie-break, so with distinct unique IDs every comparer gives a total order.
    /// </summary>
    private static int CompareUniqueID(EquipBase left, EquipBase right)
    {
        if (left.uniqueID > right.uniqueID)
            return 1;
        if (left.uniqueID < right.uniqueID)
            return -1;
        return 0;
    }
}
