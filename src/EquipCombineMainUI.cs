/*
 * Drives the equipment combine panel: three slots that show an item's icon, name and positive
 * added stats, or an empty state, plus four toggles that mark the rank range a mix can produce.
 * Apply takes a selection set, fills the slots in order, and derives the rank range from the
 * summed per-grade mix values and the grade flags of the matching mix table row. OnCombinePlay
 * stores the result equipment and starts the animation. When endAniCheck reports that the
 * animation has ended, OnEndCombinePlay shows an item popup and then fires onEndCombinePlay so the
 * owner can clear its selection.
 */
using UnityEngine;
using System.Text;
using Manage;

public class EquipCombineMainUI : UIBase
{
    public enum RankGradeType { C_Rank, B_Rank, A_Rank, S_Rank, SS_Rank }

    /// <summary>
    /// EquipItem UI
    /// </summary>
    [System.Serializable]
    public class EquipItemUI
    {
        // UI
        [SerializeField]UILabel label_NoneSelect = null;
        [SerializeField]Unit.ItemIconUI unit_ItemIcon = null;
        [SerializeField]UILabel label_ItemName = null;
        [SerializeField]UILabel label_ItemStat = null;

        /// <summary>
        /// true는 아이템 있는상태, false는 빈 슬롯 상태
        /// </summary>
        /// <param name="itemID"></param>
        public void Apply(int itemID)
        {
            // An itemID of zero or less means an empty slot, so no table lookup is made and
            // itemData stays null.
            ItemTBLData itemData = 0 < itemID ? Utility.GetItemData(itemID) : null;
            PlayerEquipData eqData = null;

            if (0 < itemID)
                Utility.GetEquipData(itemID, out eqData);

            // Both the item table entry and the equip data must resolve; if either is missing, the
            // slot falls back to the empty state below, even for a positive ID.
            if (null != itemData && null != eqData)
            {
                UIUtil.SetActive(label_NoneSelect, false);

                UIUtil.SetActive(unit_ItemIcon, true);
                UIUtil.SetActive(label_ItemName, true);
                UIUtil.SetActive(label_ItemStat, true);
                {
                    if (null != unit_ItemIcon)
                    {
                        unit_ItemIcon.Apply(itemID, true);
                    }

                    if (null != label_ItemName)
                    {
                        UIUtil.SetLabel(label_ItemName, itemData.GetItemName());
                    }

                    if (null != label_ItemStat)
                    {
                        var textBuf = new StringBuilder();

                        textBuf.Length = 0;

                        // Only positive stat values are listed, joined by " / ". For example,
                        // values 5, 0 and 3 give "A +5 / C +3", where A and C are the names
                        // returned by GetAddStatName.
                        for (int i = 0; i < eqData.addStat.Length; ++i)
                        {
                            if (0 < eqData.addStat[i].statValue)
                            {
                                if (0 < textBuf.Length)
                                {
                                    textBuf.Append(" / ");
                                }

                                textBuf.AppendFormat("{0} +{1}", Utility.GetAddStatName(eqData.addStat[i].statType), eqData.addStat[i].statValue);
                            }
                        }
                        UIUtil.SetLabel(label_ItemStat, textBuf.ToString());
                    }
                }
            }
            else
            {
                UIUtil.SetActive(label_NoneSelect, true);

                UIUtil.SetActive(unit_ItemIcon, false);
                UIUtil.SetActive(label_ItemName, false);
                UIUtil.SetActive(label_ItemStat, false);
            }
        }

        /// <summary>
        /// 선택된 상태인지?
        /// </summary>
        public bool isSelected
        {
            // True when the empty-slot label is active, meaning the slot holds no item. It is
            // false if the label is unassigned, so such a slot is never picked by OnSelectEquip.
            get { return null != label_NoneSelect ? label_NoneSelect.gameObject.activeSelf : false; }
        }
    }
    
    /// <summary>
    /// Invoked at the end of OnEndCombinePlay whether or not a result item was stored.
    /// </summary>
    public System.Action onEndCombinePlay;  // 장비 합성 끝나고 발생하는 이벤트 (장비 초기화를 위해서)

    // UI
    [SerializeField]
    UnityEngine.Animation animation = null;
    [SerializeField]
    EffectAniCheck endAniCheck = null;
    [SerializeField]
    EquipItemUI[] ui_EquipItems = new EquipItemUI[3];
    [SerializeField]
    UIToggle[] toggle_ExpectRanks = new UIToggle[4];
    [SerializeField]
    Unit.StringUIs string_Static = new Unit.StringUIs(9);

    /// <summary>
    /// Result of the last combine, set in OnCombinePlay. Clear does not reset it, so combineUID
    /// keeps returning its ID until the next combine.
    /// </summary>
    public EquipBase equipData { get; private set; }

    /// <summary>
    /// 합성템 UID 값을 반환
    /// </summary>
    public int combineUID { get { return null != equipData ? equipData.uniqueID : 0; } }
    /// <summary>
    /// 합성 연출 중인지?
    /// </summary>
    public bool isEffectPlay { get; private set; }

    public override void Init()
    {
        base.Init();
        Unit.StringUIs.SetLabel(string_Static, 0, 929024);
        Unit.StringUIs.SetLabel(string_Static, 1, 929032);
        Unit.StringUIs.SetLabel(string_Static, 2, 929124);
        Unit.StringUIs.SetLabel(string_Static, 3, 929124);
        Unit.StringUIs.SetLabel(string_Static, 4, 929124);
        Unit.StringUIs.SetLabel(string_Static, 5, 929126);
        Unit.StringUIs.SetLabel(string_Static, 6, 929127);
        Unit.StringUIs.SetLabel(string_Static, 7, 929128);
        Unit.StringUIs.SetLabel(string_Static, 8, 929125);

        if (null != endAniCheck)
        {
            // The callback is passed as a method-name string, so renaming OnEndCombinePlay means
            // updating this string as well.
            endAniCheck.AddEvent(this, "OnEndCombinePlay");
        }
    }
    public override void Clear()
    {
        // Passes item ID 0 to every slot, which puts all of them into the empty state.
        Reset();
        isEffectPlay = false;

        if (null != endAniCheck)
        {
            endAniCheck.onEvent.Clear();
        }

        base.Clear();
    }
    void Reset()
    {
        for (int i = 0; i < ui_EquipItems.Length; ++i)
        {
            SetEquipItem(i, 0);
        }
    }

    public void OnCombinePlay(EquipBase _equipData)
    {
        equipData = _equipData;

        // 연출
        if (null != animation)
        {
            animation.Play();
        }

        // Stays true until OnEndCombinePlay runs, and owners can read it through isEffectPlay.
        isEffectPlay = true;
    }

    public void OnEndCombinePlay()
    {
        // Cleared first, so the flag is already false when the popup and the end callback run.
        isEffectPlay = false;

        if (null != equipData)
        {
            int ItemID = equipData.itemID;

            PlayerEquipData eqData = EquipListTBL.GetData(equipData.itemEffValue);

            string strMessage = string.Format(Utility.GetString(929085/*{0}만들기 성공 메세지*/), Utility.GetItemName(new ItemUnit(ItemID, 1), true));

            // 아이템 획득 팝업으로 띄운다....
            MessageItemBoxExUI.OpenDialog(MessageItemBoxExUI.TYPE.Item, ItemID, 1, MsgType.Ok, null, NotiType.Notification, null, strMessage, null);
        }

        // 끝 이벤트
        if (null != onEndCombinePlay)
        {
            onEndCombinePlay();
        }
    }

    /// <summary>
    /// Fills the first slot whose isSelected is true, which is the first empty slot, and then
    /// stops; if all three slots hold items, the call does nothing.
    /// </summary>
    public void OnSelectEquip(int itemID)
    {
        if (null == ui_EquipItems)
        {
            return;
        }

        for (int EquipIndex = 0; EquipIndex < ui_EquipItems.Length; ++EquipIndex)
        {
            if (true == ui_EquipItems[EquipIndex].isSelected)
            {
                SetEquipItem(EquipIndex, itemID);
                return;
            }
        }
    }

    void SetEquipItem(int slotID, int itemID)
    {
        if (null == ui_EquipItems || ui_EquipItems.Length <= slotID)
        {
            return;
        }

        ui_EquipItems[slotID].Apply(itemID);
    }

    /// <summary>
    /// 장비 세트 정보 적용
    /// </summary>
    public void Apply(EquipUpgrade.SetInfo setInfo)
    {
        // Index only advances when a selected item is used, so items fill the slots from left to
        // right. With selItemCount 2, slots 0 and 1 get items 0 and 1, and slot 2 gets 0, the
        // empty state.
        int Index = 0;

        SetEquipItem(0, Index < setInfo.selItemCount ? setInfo.selItemDatas[Index++].itemID : 0);
        SetEquipItem(1, Index < setInfo.selItemCount ? setInfo.selItemDatas[Index++].itemID : 0);
        SetEquipItem(2, Index < setInfo.selItemCount ? setInfo.selItemDatas[Index++].itemID : 0);

        SetExpectRank(setInfo);
    }

    /// <summary>
    /// 기대 랭크 설정
    /// </summary>
    void SetExpectRank(EquipUpgrade.SetInfo setInfo)
    {
        // Sum of per-grade mix values over all selected items; items with no equip table entry add
        // nothing. The total is the key for the mix table row.
        int itemMixPart = 0;

        for (int i = 0; i < setInfo.selItemDatas.Count; ++i)
        {
            PlayerEquipData eqdata = EquipListTBL.GetData(setInfo.selItemDatas[i].itemEffValue);

            if (null != eqdata)
            {
                itemMixPart += ItemCostsTBL.GetItemMixValue(eqdata.grade);
            }
        }

        // With no counted items the sum is 0, and every rank toggle is switched off.
        if (0 < itemMixPart)
        {
            itemMixGuaranteed itemMix = ItemMixTBL.GetData(itemMixPart);

            if (null != itemMix)
            {
                int min = 0;
                int max = 0;

                if (null != itemMix)
                {
                    // min is the first grade index the row flags and max is the last. For flags
                    // false, true, true, false, false this gives 1 and 2, which lights B and A. If
                    // no flag is set, both stay 0 and only C lights.
                    for (int i = 0; i < itemMix.grade.Length; ++i)
                    {
                        if (itemMix.grade[i])
                        {
                            min = i;
                            break;
                        }
                    }

                    for (int i = itemMix.grade.Length - 1; 0 <= i; --i)
                    {
                        if (itemMix.grade[i])
                        {
                            max = i;
                            break;
                        }
                    }

                    SetExpectRank(min, max);
                }
            }
        }
        else
        {
            ResetExpentRank();
        }
    }
    void SetExpectRank(int min, int max)
    {
        int Index = 0;
        // A toggle is on when its index lies in the inclusive range min to max. Only indexes 0 to
        // 3 have toggles, so an SS index of 4 lights nothing.
        toggle_ExpectRanks[Index++].Set(min <= 0 && 0 <= max ? true : false, true);     // C
        toggle_ExpectRanks[Index++].Set(min <= 1 && 1 <= max ? true : false, true);     // B
        toggle_ExpectRanks[Index++].Set(min <= 2 && 2 <= max ? true : false, true);     // A
        toggle_ExpectRanks[Index++].Set(min <= 3 && 3 <= max ? true : false, true);     // S
    }
    void ResetExpentRank()
    {
        for(int i = 0; i < toggle_ExpectRanks.Length; ++i)
        {
            toggle_ExpectRanks[i].Set(false, true);
        }
    }
}
