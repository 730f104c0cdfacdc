/*
 * Displays one player as a list-row card and supplies the comparison functions used to sort such
 * cards. Apply fills the shared player view and the recharter, price, equipment, skill and lock
 * displays. It then copies the sortable values into a private snapshot that most comparers read,
 * so a card must be applied before it is sorted. Check and lock state are kept both as public
 * flags and in the visuals, and check changes recolour the stat labels. The Des and Asc comparers
 * order by one key in opposite directions and break ties with a shared priority chain.
 */
using UnityEngine;

public class ListTypePlayerCardUI : CardUI
{
    /// <summary>
    /// Selects which of the two info panels SetInfoGroup shows.
    /// </summary>
    public enum CardInfoGroup
    {
        TypeA = 1,
        TypeB = 2,
    }

    /// <summary>
    /// Snapshot of a player's sortable values, filled by SetSortInfo during Apply; the comparers
    /// read it instead of the live player, so it reflects the player as of the last successful
    /// Apply.
    /// </summary>
    private struct SortInfo
    {
        public int uniqueID;
        public int teamNo;
        public int year;
        public string name;
        public int overrall;
        public int enchant;
        public int level;
        public int position;
        public int recharter;
        public int tranning;
        public int skill;
        public long price;
        public int equipCount;
    }

    #region UI DELEGATE
    /// <summary>
    /// Invoked with no arguments from OnCardCheck, and only when the card becomes checked.
    /// </summary>
    public dgOnUIEvent onCardCheck;
    /// <summary>
    /// Invoked from OnClickDetailInfo with the card's uniqueID.
    /// </summary>
    public dgOnUIEventArg1 onClickDetail;        
    #endregion

    /// <summary>
    /// Alternative info panels; SetInfoGroup shows one and hides the other.
    /// </summary>
    [SerializeField]
    private GameObject infoGroup1;
    [SerializeField]
    private GameObject infoGroup2;
    /// <summary>
    /// Only recoloured here by ChangeLabelBySelect; its text is not set in this class.
    /// </summary>
    [SerializeField]
    private UILabel   label_Level;
    [SerializeField]
    private UILabel   label_Rechater;
    [SerializeField]
    private UILabel   label_Price;
    [SerializeField]
    private UISprite sprite_Lock;
    [SerializeField]
    private UILabel label_Equip;
    [SerializeField]
    private UILabel label_Skill;
    [SerializeField]
    private UIToggle toggle_Check;     
    [SerializeField]
    private UISprite sprite_Select;  
    [SerializeField]
    private UIButton btn_Detail;

    /// <summary>
    /// Zero-valued until the first successful Apply, so unapplied cards compare equal on every
    /// snapshot key.
    /// </summary>
    private SortInfo sortInfo;

    public  bool isChecked          { get; private set; }   
    public  bool isLocked           { get; private set; }     
    /// <summary>
    /// Set by SetSortInfo from the player's membership checks for rosters 1 and 2.
    /// </summary>
    public  bool isHaveRoster1      { get; private set; }
    public  bool isHaveRoster2      { get; private set; }
    /// <summary>
    /// True when the player is in either roster.
    /// </summary>
    public  bool isRoster           { get { return isHaveRoster1 || isHaveRoster2 ? true : false; } }
    /// <summary>
    /// True while the player's recharter is not at its maximum; set by SetSortInfo.
    /// </summary>
    public  bool isRecharter        { get; private set; }
    /// <summary>
    /// True when the player has a positive training point count.
    /// </summary>
    public  bool isTranning         { get; private set; }
    /// <summary>
    /// Searches the children for the component on every access rather than caching it.
    /// </summary>
    public Unit.PlayerBaseUI unit_PlayerBase 
    { 
        get { return GameObjectUtil.FindChildInComponent<Unit.PlayerBaseUI>(transform); }
    }

    /// <summary>
    /// Resets the card to unchecked after base initialisation, which also hides the selection
    /// sprite and restores the unselected label colours.
    /// </summary>
    public override void Init()
    {
        base.Init();
        SetCheckActive(false);
    }

    public override void Clear()
    {
        base.Clear();        
    }

    /// <summary>
    /// Requires base.Apply to leave playerBase set; if it is null the error is logged and no
    /// display or sort data is updated, so earlier values stay in place. SetSortInfo runs last so
    /// the snapshot matches what was just shown.
    /// </summary>
    public override void Apply(PlayerBase pb = null)
    {
        base.Apply(pb);

        if (playerBase == null)
        {
            Debug.LogError("PlayerBase Null : " + pb);
            return;
        }
        unit_PlayerBase.Apply(pb);

        Apply_Rechater(pb.remainRecharter);        
        Apply_Price(pb.price);
        Apply_Equip(pb);
        Apply_Skill(pb);
        SetLockActive(pb.isLock);
        SetSortInfo(pb);
    }    

    /// <summary>
    /// Shows remaining recharter against a fixed maximum of 30; for example, 12 gives "12/30".
    /// </summary>
    private void Apply_Rechater(int rechater)
    {
        UIUtil.SetLabel(label_Rechater, string.Format("{0}/{1}", rechater, 30));
    }

    private void Apply_Price(long price)
    {
        UIUtil.SetLabel(label_Price, Manage.Utility.GetMoneyText(price));
    }

    /// <summary>
    /// Picks icon and colour as a pair: locked uses ICON_008 with Color_07, unlocked uses ICON_011
    /// with Color_01.
    /// </summary>
    private void Apply_Lock(bool islock)
    {
        UIUtil.SetSprite(sprite_Lock, islock ? "ICON_008" : "ICON_011");
        UIUtil.SetColor(sprite_Lock, islock ? CustomColor.Color_07 : CustomColor.Color_01);
    }

    /// <summary>
    /// Counts slots whose equipData is null and shows filled/total; with 4 slots and 1 empty the
    /// label reads "3/4", and zero slots gives "0/0".
    /// </summary>
    private void Apply_Equip(PlayerBase pb)
    {
        int emptyCount = 0;
        for (int i = 0; i < pb.equipment.count; i++)
        {
            if (pb.equipment.equips[i].equipData == null)
                emptyCount += 1;
        }

        UIUtil.SetLabel(label_Equip, string.Format("{0}/{1}", pb.equipment.count - emptyCount, pb.equipment.count));
    }

    /// <summary>
    /// A skillUID of 0 skips the table lookup; either that or a missing table entry shows "-"
    /// instead of a skill name.
    /// </summary>
    private void Apply_Skill(PlayerBase pb)
    {
        SkillData data = pb.skillUID != 0 ? SkillListTBL.GetData(pb.skillUID) : null;
        UIUtil.SetLabel(label_Skill, data != null ? Manage.Utility.GetString(data.nameID) : "-");
    }

    /// <summary>
    /// Computes the same filled-slot count as Apply_Equip but tests emptiness through
    /// equipment.IsEmpty; 4 slots with 1 empty returns 3.
    /// </summary>
    private int GetEquipCount(PlayerBase pb)
    {
        int emptyCount = 0;

        for (int i = 0; i < pb.equipment.count; i++)
            if (pb.equipment.IsEmpty(i))
                emptyCount += 1;

        return pb.equipment.count - emptyCount;
    }

    /// <summary>
    /// Keeps the public flag, the toggle, the selection sprite and the label colours in step with
    /// each other.
    /// </summary>
    public override void SetCheckActive(bool isActive)
    {
        base.SetCheckActive(isActive);

        isChecked = isActive;        
       
        if (toggle_Check != null)
            toggle_Check.value = isActive;

        UIUtil.SetActive(sprite_Select, isActive);
        ChangeLabelBySelect(isActive);					
    }

    /// <summary>
    /// Stores the flag that CompareByLocked reads and refreshes the lock icon to match.
    /// </summary>
    public override void SetLockActive(bool isActive)
    {
        base.SetLockActive(isActive);
        isLocked = isActive;

        Apply_Lock(isLocked);
    }

    /// <summary>
    /// Shows or hides the detail button in addition to the base behaviour.
    /// </summary>
    public override void SetDetailActive(bool isActive)
    {
        base.SetDetailActive(isActive);

        UIUtil.SetActive(btn_Detail, isActive);
    }

    /// <summary>
    /// Also renames the GameObject after the slot index.
    /// </summary>
    public override void SetSlotNo(int index)
    {
        base.SetSlotNo(index);

        ApplySortName(index);
    }

    /// <summary>
    /// Pads the index to three digits, so 7 becomes "CARD.(007)"; indexes above 999 simply use more
    /// digits.
    /// </summary>
    void ApplySortName(int sIndex)
    {
        gameObject.name = string.Format("CARD.({0})", sIndex.ToString("000"));
    }

    /// <summary>
    /// Passes the base result through unchanged.
    /// </summary>
    public override bool Adjust(PlayerBase player)
    {
        if(base.Adjust(player))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Any value other than TypeA or TypeB leaves both panels as they were.
    /// </summary>
    public void SetInfoGroup(CardInfoGroup group)
    {
        if(group == CardInfoGroup.TypeA)
        {
            UIUtil.SetActive(infoGroup1, true);
            UIUtil.SetActive(infoGroup2, false);
        }
        else if(group == CardInfoGroup.TypeB)
        {
            UIUtil.SetActive(infoGroup1, false);
            UIUtil.SetActive(infoGroup2, true);
        }
    } 

    #region UI EVENT
    /// <summary>
    /// Plays the selection sound even when no listener is set, then reports the displayed player's
    /// uniqueID through onClickUID.
    /// </summary>
    public void OnClick()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (onClickUID != null)
            onClickUID(playerBase.uniqueID);  
    }

    /// <summary>
    /// The new state is the inverse of the toggle's current value; it is assigned to isChecked
    /// inline and again inside SetCheckActive, which also writes it back to the toggle. Unchecking
    /// raises no callback.
    /// </summary>
    public void OnCardCheck()
    {
        SetCheckActive(isChecked = !toggle_Check.value);

        if (isChecked && onCardCheck != null)
            onCardCheck();
    }

    /// <summary>
    /// Passes uniqueID, the card's own member, to the listener.
    /// </summary>
    public void OnClickDetailInfo()
    {
        if (onClickDetail != null)
            onClickDetail(uniqueID);
    }
    #endregion    

    /// <summary>
    /// Selected labels take Color_07 and unselected labels take Color_01, the same pairing
    /// Apply_Lock uses for locked and unlocked.
    /// </summary>
    private void ChangeLabelBySelect(bool isSelected)
    {
        Color color = isSelected ? CustomColor.Color_07 : CustomColor.Color_01;
        UIUtil.SetColor(label_Level, color);
        UIUtil.SetColor(label_Rechater, color);
        UIUtil.SetColor(label_Price, color);
        UIUtil.SetColor(label_Equip, color);
        UIUtil.SetColor(label_Skill, color);        
    }

    #region SORT	
    /// <summary>
    /// Copies the sortable fields and derives the roster, recharter and training flags; all later
    /// comparisons that read the snapshot use these copies until the next Apply.
    /// </summary>
    private void SetSortInfo(PlayerBase info)
    {
        this.sortInfo.uniqueID = info.uniqueID;
        this.sortInfo.teamNo = info.teamNo;
        this.sortInfo.year = info.year;
        this.sortInfo.name = info.name;
        this.sortInfo.overrall = info.overall;
        this.sortInfo.enchant = info.playerEnchant;
        this.sortInfo.level = info.playerLevel;
        this.sortInfo.position = (int)info.mainPosition;
        this.sortInfo.recharter = info.remainRecharter;
        this.sortInfo.tranning = info.trainingPoint;
        this.sortInfo.price = info.price;
        this.sortInfo.skill = info.skillUID;
        // Taken from the player's equipCount value, not counted from equipment slots here.
        this.sortInfo.equipCount = info.equipCount;

        isHaveRoster1 = info.IsIncludeToRoster(1);
        isHaveRoster2 = info.IsIncludeToRoster(2);

        // isRecharter is true while recharter is below maximum; isTranning needs trainingPoint
        // above 0, so a value of 0 gives false.
        isRecharter = !info.isMaxRecharter ? true : false;
        isTranning = 0 < info.trainingPoint ? true : false;
    }
    /// <summary>
    /// Reads playerID from the base card rather than the snapshot. Like the other CompareBy
    /// methods, it returns 1, -1 or 0, so a standard Comparison sort puts smaller values first.
    /// </summary>
    public static int CompareByPlayerID(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.playerID > right.playerID)
            return 1;
        else if (left.playerID < right.playerID)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// Unchecked cards compare before checked ones, and two cards in the same state return 0.
    /// </summary>
    public static int CompareByChecked(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        return left.isChecked == right.isChecked ? 0: left.isChecked == true ? 1 : -1;
    }

    public static int CompareByTeam(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.teamNo > right.sortInfo.teamNo)
            return 1;
        else if (left.sortInfo.teamNo < right.sortInfo.teamNo)
            return -1;
        else
            return 0;
    }

    public static int CompareByYear(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.year > right.sortInfo.year)
            return 1;
        else if (left.sortInfo.year < right.sortInfo.year)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// Uses string.Compare, which treats null as less than any string, so an unset name sorts
    /// first.
    /// </summary>
    public static int CompareByName(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        return string.Compare(left.sortInfo.name, right.sortInfo.name);
    }

    public static int CompareByOverRall(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.overrall > right.sortInfo.overrall)
            return 1;
        else if (left.sortInfo.overrall < right.sortInfo.overrall)
            return -1;
        else
            return 0;
    }

    public static int CompareByEnchant(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.enchant > right.sortInfo.enchant)
            return 1;
        else if (left.sortInfo.enchant < right.sortInfo.enchant)
            return -1;
        else
            return 0;
    }

    public static int CompareByLevel(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.level > right.sortInfo.level)
            return 1;
        else if (left.sortInfo.level < right.sortInfo.level)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// Compares the main position's underlying enum value, so the order follows the enum's numeric
    /// values.
    /// </summary>
    public static int CompareByPosition(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.position > right.sortInfo.position )
            return 1;
        else if (left.sortInfo.position < right.sortInfo.position)
            return -1;
        else
            return 0;
    }

    public static int CompareByRecharter(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.recharter > right.sortInfo.recharter)
            return 1;
        else if (left.sortInfo.recharter < right.sortInfo.recharter)
            return -1;
        else
            return 0;
    }

    public static int CompareByTranning(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.tranning > right.sortInfo.tranning)
            return 1;
        else if (left.sortInfo.tranning < right.sortInfo.tranning)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// Orders by skill UID number, not by skill name; a player without a skill (UID 0) sorts below
    /// any positive UID.
    /// </summary>
    public static int CompareBySkill(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.skill > right.sortInfo.skill)
            return 1;
        else if (left.sortInfo.skill < right.sortInfo.skill)
            return -1;
        else
            return 0;
    }
    
    /// <summary>
    /// Unlocked cards compare before locked ones.
    /// </summary>
    public static int CompareByLocked(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        return left.isLocked == right.isLocked ? 0 : left.isLocked == true ? 1 : -1;
    }

    public static int CompareByUniqueID(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.uniqueID > right.sortInfo.uniqueID)
            return 1;
        else if (left.sortInfo.uniqueID < right.sortInfo.uniqueID)
            return -1;
        else
            return 0;
    }

    /// <summary>
    /// Compares the values as long, since price is stored as a long.
    /// </summary>
    public static int CompareByPrice(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.price > right.sortInfo.price)
            return 1;
        else if (left.sortInfo.price < right.sortInfo.price)
            return -1;
        else
            return 0;
    }

    public static int CompareByEquipCount(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        if (left.sortInfo.equipCount > right.sortInfo.equipCount)
            return 1;
        else if (left.sortInfo.equipCount < right.sortInfo.equipCount)
            return -1;
        else
            return 0;
    }

    // 정렬 우선순위 : [OverRall > Enchant > Level > Name] 정렬
    static int CompareToPriorityUnits(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        // Arguments are swapped for overall, enchant and level so that higher values come first;
        // name keeps its order so names are ascending, and uniqueID is swapped so the larger ID
        // wins a full tie. For example, overall 80 against 75 puts the 80 card first without
        // checking further keys.
        int compared = CompareByOverRall(right, left);
        if (compared != 0)
            return compared;

        compared = CompareByEnchant(right, left);
        if (compared != 0)
            return compared;

        compared = CompareByLevel(right, left);
        if (compared != 0)
            return compared;

        compared = CompareByName(left, right);
        if (compared != 0)
            return compared;

        // Final tie-break, so only cards with equal uniqueID in the snapshot compare as equal.
        return CompareByUniqueID(right, left);
    }

    /// <summary>
    /// Each Des method compares its key with the arguments in order, so larger key values sort
    /// later, then falls back to the priority chain for ties.
    /// </summary>
    public static int DesCompareByPlayerID(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByPlayerID(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Puts unchecked cards first, then applies the priority chain.
    /// </summary>
    public static int DesCompareByChecked(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByChecked(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByTeam(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByTeam(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByYear(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByYear(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Ties on name reach the priority chain, which compares overall, enchant and level before
    /// comparing name again and then uniqueID.
    /// </summary>
    public static int DesCompareByName(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByName(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Equal overall values fall to the priority chain, whose first key is overall again, so
    /// enchant effectively decides.
    /// </summary>
    public static int DesCompareByOverRall(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByOverRall(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByEnchant(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByEnchant(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByLevel(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByLevel(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByPosition(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByPosition(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByRecharter(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByRecharter(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByTranning(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByTranning(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareBySkill(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareBySkill(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }
        
    /// <summary>
    /// Puts unlocked cards first.
    /// </summary>
    public static int DesCompareByLocked(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByLocked(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Lower prices sort first, and equal prices fall to the priority chain.
    /// </summary>
    public static int DesCompareByPrice(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByPrice(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int DesCompareByEquipCount(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        // Uses the snapshot equipCount, so fewer equipped slots sort first.
        int compared = CompareByEquipCount(left, right);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }
    #endregion

    #region ASC
    /// <summary>
    /// Each Asc method swaps the arguments for its key, so larger values sort first, the reverse of
    /// its Des counterpart. The tie-break chain is unchanged, so tied cards keep the same relative
    /// order in both directions.
    /// </summary>
    public static int AscCompareByPlayerID(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByPlayerID(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Puts checked cards first.
    /// </summary>
    public static int AscCompareByChecked(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByChecked(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByTeam(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByTeam(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByYear(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByYear(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Sorts names in reverse string order; equal names fall to the priority chain.
    /// </summary>
    public static int AscCompareByName(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByName(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByOverRall(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByOverRall(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByEnchant(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByEnchant(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByLevel(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByLevel(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByPosition(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByPosition(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByRecharter(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByRecharter(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByTranning(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByTranning(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareBySkill(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareBySkill(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Puts locked cards first.
    /// </summary>
    public static int AscCompareByLocked(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByLocked(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    public static int AscCompareByPrice(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByPrice(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }

    /// <summary>
    /// Puts the cards with the most equipped slots first.
    /// </summary>
    public static int AscCompareByEquipCount(ListTypePlayerCardUI left, ListTypePlayerCardUI right)
    {
        int compared = CompareByEquipCount(right, left);
        if (compared != 0)
            return compared;

        return CompareToPriorityUnits(left, right);
    }
    #endregion
}
