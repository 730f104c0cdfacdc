/*
 * Holds the state of one equipment enhancement or transcend setup screen: the target equipment,
 * the list of selected material items, and the current filter and sort. Selection is toggled
 * through SetSelectEquip. In combine mode the list holds three items, and a new pick pushes out
 * the oldest one. Experience is recomputed on each read of customExp from the selected items, the
 * EquipExpUpHelper and any active event multiplier. That read also stores the total that isMaxExp
 * compares with the target's maximum. SetTargetEquip must run before experience is read, because
 * isMaxExp uses targetEquip.
 */
using System.Collections.Generic;
using LitJson;
using TeamManage.Equip;
using UnityEngine;

namespace EquipUpgrade
{
    /// <summary> 장비 강화 정보 설정 </summary>
    public class SetInfo
    {
        #region variable

        ///////////////////////////////////////////////////////////////////////
        /// public variable.
        ///////////////////////////////////////////////////////////////////////
        // 선택된 아이템 목록
        public List<EquipBase> selItemDatas { get; private set; }

        /// <summary>
        /// Starts with an empty selection, High sort and All filter, matching what InitSetInfo
        /// restores later.
        /// </summary>
        public SetInfo(bool isCombineSet)
        {
            selItemDatas = new List<EquipBase>();
            this.isCombineSet = isCombineSet;
            equipSortType = EquipSortType.High;
            equipFilterType = EquipFilterType.All;
            expupHelper = new EquipExpUpHelper();
        }
        /// <summary> 선택된 아이템 수 </summary>
        public int selItemCount 
        { 
            // Guards against a null list and treats it as zero selected.
            get { return null != selItemDatas ? selItemDatas.Count : 0; }
        }
        /// <summary> 선택된 아이템 유무 </summary>
        public bool isSelItems { get { return 0 < selItemCount ? true : false; } }

        /// <summary> 강화 가능 여부 </summary>
        public bool isEnableCombine { get { return 3 == selItemCount ? true : false; } }
        /// <summary> 강화 가능한 갯수 만큼 선택 되었는지 여부 </summary>
        public bool isSelEnchantMax { get { return (selEnchantMaxCount == selItemCount) ? true : false; } }
        // 강화 셋팅창 종류 타입 (강화/초월)...
        public bool isCombineSet { get; private set; }

        #endregion
        #region property

        public EquipSortType equipSortType { get; private set; }

        public EquipFilterType equipFilterType { get; private set; }

        #endregion

        // mananger
        public ItemManager itemMgr 
        { 
            get 
            {
                return Singleton<ItemManager>.Inst; 
            } 
        }
        /// <summary> 강화 최대 필수 갯수 </summary>
        public int selEnchantMaxCount { get { return 10; } }
        /// <summary> 강화 target 아이템 데이터 </summary>
        public EquipBase targetEquip { get; private set; }

        public EquipExpUpHelper expupHelper { get; private set; }

        /// <summary> 총 경험치 수치 </summary>
        public int customExp
        {
            get
            {
                // Recomputed from scratch on each read and stored in addExps, which isMaxExp
                // reads. For example, items worth 100 and 200, plus 50 from the helper, with an
                // event amount of 2, give (100 + 200 + 50) × 2 = 700.
                addExps = 0;
                if (null != selItemDatas)
                {
                    for (int index = 0; index < selItemDatas.Count; ++index)
                    {
                        addExps += selItemDatas[index].addExpPoint;
                    }
                }

                if (expupHelper != null)
                    addExps += expupHelper.addExps;

                addExps *= eventAmount;
                // Tells the helper whether the new total has reached the target's maximum. This
                // runs after the multiplier so the event bonus counts.
                expupHelper.OnPlusBreak(isMaxExp);
                return addExps;
            }
        }
        /// <summary>이벤트 추가 계수</summary>
        public int eventAmount
        {
            get 
            {
                // Multiplier for experience; it is 1 unless the EquipExpUp event info exists and
                // is active.
                EquipEventInfo evData = Equip.Utility.GetEquipEventInfo(EquipEventType.EquipExpUp);
                if (null != evData && evData.isEvent)
                {
                    return evData.eventAmount;
                }
                return 1;
            }
        }
        /// <summary>최대 경험치 수치</summary>
        public bool isMaxExp
        {
            // Uses the total from the most recent customExp or GetAddExpPoint call, not a fresh
            // one, and needs targetEquip to be set.
            get { return targetEquip.maxExpPoint <= addExps ? true : false; }
        }

        private int addExps = 0;

        #region public member method

        /// <summary> 셋팅 정보 초기화 </summary>
        public void InitSetInfo()
        {
            // Clears the selection and resets filter and sort to the constructor defaults; the
            // target and helper are left as they are.
            ClearSelectItemData();

            equipSortType = EquipSortType.High;
            equipFilterType = EquipFilterType.All;
        }
        /// <summary> 선택 목록 초기화 </summary>
        public void ClearSelectItemData()
        {
            if (null != selItemDatas)
            {
                selItemDatas.Clear();
            }
        }
        /// <summary> target setting 설정 </summary>
        public void SetTargetEquip(EquipBase eqBase)
        {
            targetEquip = eqBase;

            // Collects every experience-up item whose grade equals the target's grade and hands
            // that list to the helper. A target grade with no such items gives the helper an empty
            // list.
            List<ItemTBLData> timeboostList = new List<ItemTBLData>();
            List<ItemTBLData> list = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.EquipExpUpItem);
            if (list != null && 0 < list.Count)
            {
                foreach(var itemData in list)
                {
                    if (itemData.grade == targetEquip.grade)
                    {
                        timeboostList.Add(itemData);
                    }
                }
            }
            expupHelper.Apply(timeboostList);
        }

        public bool IsEqurls(EquipBase _eqBase)
        {
            if (isSelItems)
            {
                foreach (var data in selItemDatas)
                {
                    // Membership test using Equals; the uniqueID overload below compares IDs
                    // instead.
                    if (data.Equals(_eqBase))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsEqurls(int uID)
        {
            if (isSelItems)
            {
                foreach (var data in selItemDatas)
                {
                    if (data.uniqueID == uID)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void ResetSelectEquip()
        {
            if(null != selItemDatas)
            {
                selItemDatas.Clear();
            }
        }

        public void SetSelectEquip(int uID)
        {
        }

        public void SetSelectEquip(EquipBase _eqBase)
        {
            // Works as a toggle: an item that is already selected (by IsEqual) is removed. The
            // method returns at once, so the foreach does not go on over the changed list.
            if(isSelItems)
            {
                foreach (var data in selItemDatas)
                {
                    if(data.IsEqual(_eqBase))
                    {
                        selItemDatas.Remove(data);
                        return;
                    }
                }
            }
            // In combine mode with three items already chosen, the oldest (index 0) is dropped
            // before the new one is added. Outside combine mode this method sets no cap.
            if(isEnableCombine && isCombineSet)
            {
                selItemDatas.RemoveAt(0);
            }
            selItemDatas.Add(_eqBase);
        }

        public List<EquipBase> GetCloneItemDatas()
        {
            // Builds a new list, so callers can add or remove entries without changing the
            // selection.
            List<EquipBase> resultDatas = new List<EquipBase>();

            if(isSelItems)
            {
                foreach (var data in selItemDatas)
                {
                    resultDatas.Add(data);
                }
            }
            return resultDatas;
        }

        /// <summary> 선택된 등급의 갯수 </summary>
        public int GetSelectedEquipCountByGrade(int grade)
        {
            int gradeCount = 0;

            foreach(var equip in selItemDatas)
            {
                PlayerEquipData equipData;
                // Any selected item without table data makes the whole count 0, not just that
                // item.
                if (false == Manage.Utility.GetEquipData(equip.itemID, out equipData))
                    return 0;
                
                EquipGradeData gradeData = EquipGradeTBL.GetData(equipData.grade);
                if (null == gradeData)
                    return 0;

                // Compares the grade table's gradeNo, not the raw grade value on the equipment
                // row.
                if (gradeData.gradeNo == grade)
                    gradeCount++;
            }
            return gradeCount;
        }
        /// <summary> 필터 타입 설정 </summary>
        public void SetEquipFilterType(EquipFilterType type)
        {
            equipFilterType = type;
        }
        /// <summary>  정렬 타입 설정 </summary>
        public void SetEquipSortType(EquipSortType type)
        {
            equipSortType = type;
        }
        /// <summary> 초월필요한 item 인지 </summary>
        public bool IsSelectedSpecialEquip()
        {
            bool isMaxTranscend = true;

            foreach(var equip in selItemDatas)
            {
                // True when any selected item is transcended, at maximum transcendence, or has
                // gained experience; comparing with isMaxTranscend is the same as testing
                // isTranscendMax. An empty selection gives false.
                if(equip.isTranscend || isMaxTranscend == equip.isTranscendMax || 0 < equip.exp)
                    return true;
            }
            
            return false;
        }

        #endregion
        #region inner member method

        private void SetExpupHelpItemPlus()
        {

        }

        private void SetExpupHeplItemMinus()
        {

        }
        #endregion

        private int GetAddExpPoint()
        {
            // Same calculation as the customExp getter, including the write to addExps and the
            // helper notification.
            addExps = 0;
            if (null != selItemDatas)
            {
                for (int index = 0; index < selItemDatas.Count; ++index)
                {
                    addExps += selItemDatas[index].addExpPoint;
                }
            }

            if (expupHelper != null)
                addExps += expupHelper.addExps;

            addExps *= eventAmount; 
            expupHelper.OnPlusBreak(isMaxExp);
            return addExps;
        }
    }
}
