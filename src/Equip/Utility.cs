/*
 * Helpers for equipment screens. They turn filter and sort enums into display strings, convert
 * between filter types and equipment types, and test whether an item passes the current filter.
 * They also read grade tables to get transcend materials, success-probability text, the next
 * equipment ID and upgrade or restore costs, and they find and apply the equipment grade atlas.
 * Filter tests go from a screen's SetInfo through GetFilterTypeByEquipType and
 * GetEquipTypeByFilterType. These two maps are not inverses, because group filters (All, Pitcher,
 * Batter, BatterGuard) have no single equipment type. No state is kept here; managers are read
 * through singletons on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using TeamManage.Equip;

namespace Equip
{
    public static class Utility
    {
        #region variables

        /// <summary>
        /// Looks up the EquipManager singleton on every access instead of caching it, so it always
        /// reflects the current instance.
        /// </summary>
        static private EquipManager equipMgr
        {
            get { return Singleton<EquipManager>.Inst; }
        }

        #endregion
        #region filter/sort methods

        static public string GetCurFilterName(PlayerEquipManage.SetInfo setInfo)
        {
            // A null set info gives an empty label rather than throwing, so screens can call this
            // before their settings exist.
            if (null == setInfo)
                return string.Empty;

            return GetCurFilterName(setInfo.equipFilterType);
        }

        static public string GetCurFilterName(EquipUpgrade.SetInfo setInfo)
        {
            // Same null handling as the PlayerEquipManage overload; both forward the stored filter
            // type to the enum overload.
            if (null == setInfo)
                return string.Empty;

            return GetCurFilterName(setInfo.equipFilterType);
        }

        static public string GetCurFilterName(EquipType _type)
        {
            // Goes through the filter mapping, so ElbowGuard and AnkleGuard both show the
            // BatterGuard label, and any unmapped type shows the BatterGoggles label.
            EquipFilterType filterType = GetFilterTypeByEquipType(_type);

            return GetCurFilterName(filterType);
        }

        static public string GetCurFilterName(EquipFilterType type)
        {
            // Each filter value has its own string-table ID; a filter value missing from this
            // switch gives an empty string.
            switch (type)
            {
                case EquipFilterType.All:
                    return Manage.Utility.GetString(929029);
                case EquipFilterType.Pitcher:
                    return Manage.Utility.GetString(929030);
                case EquipFilterType.Batter:
                    return Manage.Utility.GetString(929031);
                case EquipFilterType.BatterGoggles:
                    return Manage.Utility.GetString(929094);
                case EquipFilterType.Bat:
                    return Manage.Utility.GetString(929095);
                case EquipFilterType.BatterGlove:
                    return Manage.Utility.GetString(929096);
                case EquipFilterType.BatterDefGlove:
                    return Manage.Utility.GetString(929097);
                case EquipFilterType.BatterGuard:
                    return Manage.Utility.GetString(929098);
                case EquipFilterType.BatterSpikes:
                    return Manage.Utility.GetString(929099);
                case EquipFilterType.PitcherGoggles:
                    return Manage.Utility.GetString(929088);
                case EquipFilterType.PitcherBubblegum:
                    return Manage.Utility.GetString(929089);
                case EquipFilterType.PitcherNecklace:
                    return Manage.Utility.GetString(929090);
                case EquipFilterType.PitcherGlove:
                    return Manage.Utility.GetString(929091);
                case EquipFilterType.PitcherRosinbag:
                    return Manage.Utility.GetString(929092);
                case EquipFilterType.PitcherSpikes:
                    return Manage.Utility.GetString(929093);
            }
            return string.Empty;
        }

        static public string GetCurSortName(EquipUpgrade.SetInfo setInfo)
        {
            if (null == setInfo)
                return string.Empty;

            return GetCurSortName(setInfo.equipSortType);
        }

        static public string GetCurSortName(PlayerEquipManage.SetInfo setInfo)
        {
            if (null == setInfo)
                return string.Empty;

            return GetCurSortName(setInfo.equipSortType);
        }

        static public string GetCurSortName(EquipSortType type)
        {
            // Only the three sort modes have labels; any other value gives an empty string.
            switch (type)
            {
                case EquipSortType.High:
                    return Manage.Utility.GetString(929027);
                case EquipSortType.Low:
                    return Manage.Utility.GetString(929028);
                case EquipSortType.Latest:
                    return Manage.Utility.GetString(929026);
            }
            return string.Empty;
        }

        // Filter type <-> Equip type
        static public EquipType GetEquipTypeByFilterType(EquipFilterType type)
        {
            // The group filters All, Pitcher, Batter and BatterGuard fall to the default and come
            // back as BatterGoggles. That is why every IsFilter overload handles those four cases
            // before calling this.
            switch (type)
            {
                case EquipFilterType.BatterGoggles: return EquipType.BatterGoggles;
                case EquipFilterType.Bat: return EquipType.Bat;
                case EquipFilterType.BatterGlove: return EquipType.BatterGlove;
                case EquipFilterType.BatterDefGlove: return EquipType.BatterDefGlove;
                case EquipFilterType.BatterSpikes: return EquipType.BatterSpikes;
                case EquipFilterType.PitcherGoggles: return EquipType.PitcherGoggles;
                case EquipFilterType.PitcherBubblegum: return EquipType.PitcherBubblegum;
                case EquipFilterType.PitcherNecklace: return EquipType.PitcherNecklace;
                case EquipFilterType.PitcherGlove: return EquipType.PitcherGlove;
                case EquipFilterType.PitcherRosinbag: return EquipType.PitcherRosinbag;
                case EquipFilterType.PitcherSpikes: return EquipType.PitcherSpikes;
                default: return EquipType.BatterGoggles;
            }
        }

        static public EquipFilterType GetFilterTypeByEquipType(EquipType type)
        {
            // ElbowGuard, AnkleGuard and BatterGuard collapse into the single BatterGuard filter.
            // Mapping that filter back gives BatterGoggles, so a round trip does not restore a
            // guard type.
            switch (type)
            {
                case EquipType.BatterGoggles: return EquipFilterType.BatterGoggles;
                case EquipType.Bat: return EquipFilterType.Bat;
                case EquipType.BatterGlove: return EquipFilterType.BatterGlove;
                case EquipType.BatterDefGlove: return EquipFilterType.BatterDefGlove;
                case EquipType.ElbowGuard:
                case EquipType.AnkleGuard:
                case EquipType.BatterGuard: return EquipFilterType.BatterGuard;
                case EquipType.BatterSpikes: return EquipFilterType.BatterSpikes;
                case EquipType.PitcherGoggles: return EquipFilterType.PitcherGoggles;
                case EquipType.PitcherBubblegum: return EquipFilterType.PitcherBubblegum;
                case EquipType.PitcherNecklace: return EquipFilterType.PitcherNecklace;
                case EquipType.PitcherGlove: return EquipFilterType.PitcherGlove;
                case EquipType.PitcherRosinbag: return EquipFilterType.PitcherRosinbag;
                case EquipType.PitcherSpikes: return EquipFilterType.PitcherSpikes;
                default: return EquipFilterType.BatterGoggles;
            }
        }

        // upgrade filter check
        static public bool IsFilter(EquipUpgrade.SetInfo setInfo, EquipBase itemData)
        {
            PlayerEquipData eqData;
            // The item's table row is looked up by itemID; an item with no row fails every filter.
            // setInfo is dereferenced without a null check.
            if (Manage.Utility.GetEquipData(itemData.itemID, out eqData))
            {
                switch (setInfo.equipFilterType)
                {
                    case EquipFilterType.All: return true;
                    case EquipFilterType.Pitcher: return eqData.isPitcher;
                    case EquipFilterType.Batter: return eqData.isBatter;
                    // Guards are compared through the group mapping, so an ElbowGuard or
                    // AnkleGuard item passes the BatterGuard filter even though its own type
                    // differs.
                    case EquipFilterType.BatterGuard: return EquipFilterType.BatterGuard == GetFilterTypeByEquipType(eqData.enum_EquipType);
                    default:
                        return (Utility.GetEquipTypeByFilterType(setInfo.equipFilterType) == eqData.enum_EquipType);
                }
            }
            return false;
        }

        // player equip select check
        static public bool IsFilter(PlayerEquipManage.SetInfo setInfo, EquipBase _eqBase)
        {
            PlayerEquipData eqData;
            // Same as the upgrade check, but each case is also limited by the selected player's
            // role, so only gear that player can wear is listed.
            if (Manage.Utility.GetEquipData(_eqBase.itemID, out eqData))
            {
                switch (setInfo.equipFilterType)
                {
                    case EquipFilterType.All:
                        // All matches on role only. For a selected pitcher, an item with isPitcher
                        // false fails; for a batter, only items with isPitcher false pass.
                        return setInfo.selPlayer.isPitcher == eqData.isPitcher;
                    case EquipFilterType.Pitcher:
                        return setInfo.selPlayer.isPitcher && eqData.isPitcher;
                    case EquipFilterType.Batter:
                        return !setInfo.selPlayer.isPitcher && eqData.isBatter;
                    case EquipFilterType.BatterGuard:
                        return !setInfo.selPlayer.isPitcher && eqData.isBatter
                            && EquipFilterType.BatterGuard == GetFilterTypeByEquipType(eqData.enum_EquipType);
                    default:
                        {
                            // For a specific slot filter, the item must first fit the player's
                            // role (pitcher gear for a pitcher, batter gear otherwise), then match
                            // the slot's equipment type exactly.
                            bool isEquipFilter = ((setInfo.selPlayer.isPitcher && eqData.isPitcher) ||
                                (!setInfo.selPlayer.isPitcher && eqData.isBatter)) ? true : false;

                            return (isEquipFilter && Utility.GetEquipTypeByFilterType(setInfo.equipFilterType) == eqData.enum_EquipType);
                        }
                }
            }
            return false;
        }
        static public bool IsFilter(EquipFilterType filter, EquipBase _eqBase)
        {
            // Reads the flags already on EquipBase instead of the table; a null item, or one
            // without equipment data, fails.
            if (_eqBase != null && _eqBase.isEQData)
            {
                switch (filter)
                {
                    case EquipFilterType.All:
                        return true;
                    case EquipFilterType.Pitcher:
                        return _eqBase.isPitcher;
                    case EquipFilterType.Batter:
                        return _eqBase.isBatter;
                    case EquipFilterType.BatterGuard:
                        return EquipFilterType.BatterGuard == GetFilterTypeByEquipType(_eqBase.enum_EquipType);
                    default:
                        return Utility.GetEquipTypeByFilterType(filter) == _eqBase.enum_EquipType;
                }
            }
            return false;
        }

        static public bool IsFilter(EquipType filter, EquipBase _eqBase)
        {
            // Converts first, so passing any guard type filters by the whole guard group, not by
            // that exact type.
            return IsFilter(GetFilterTypeByEquipType(filter), _eqBase);
        }
        #endregion

        /// <summary> 초월 가능 여부 </summary>
        static public bool IsPossibleTranscend(int equipGrade, int equipType)
        {
            // 장비 승급을 위한 아이템 리스트 획득.
            List<EquipPartsTranscendData> materials = GetUpgradeMaterialItems(equipGrade, equipType);
            // A grade/type pair with no table row has no materials and cannot transcend. An empty
            // material list passes the loop and returns true.
            if (null == materials)
                return false;

            // 보유한 아이템으로 승급 가능한지 확인.
            foreach (var m in materials)
            {
                // Each required material must be in the inventory with a stack at least as large
                // as the required count. For example, needing 5 while holding 4 fails.
                ItemData data = Singleton<ItemManager>.Inst.GetItemByItemID(m.itemID);
                if (null == data)
                    return false;

                if (m.itemCount > data.nStackCount)
                    return false;
            }

            return true;
        }

        static public List<EquipPartsTranscendData> GetUpgradeMaterialItems(int equipGrade, int equipType)
        {
            // Returns the row's transcend list as is, or null when the grade/type pair is not in
            // the table; callers must check for null.
            EquipPartsGradeData gradeData = EquipPartsGradeTBL.GetData(equipGrade, equipType);
            if (null == gradeData)
                return null;

            return gradeData.lstTranscends;
        }

        static public int GetUpgradeProbStringID(int equipGrade, int equipType)
        {
            EquipPartsGradeData gradeData = EquipPartsGradeTBL.GetData(equipGrade, equipType);
            if (null == gradeData)
                return 0;

            // The table probability is divided by 100000000 and multiplied by 100, then truncated.
            // For example, 25000000 gives 25, which becomes the key for the string-table lookup.
            int genInt = (int)(((float)gradeData.probability) / 100000000.0f * 100);

            // Negative results skip the lookup. A missing row, like a missing grade row, returns 0
            // as the "no string" value.
            ManageEnchantPerStringData enchantPerString = genInt < 0 ? null : ManageEnchantPerStringTBL.GetData(genInt);
            if (null == enchantPerString)
                return 0;

            return enchantPerString.stringID;
        }

        static public int GetUpgradeNextEquipID(int currEquipUID)
        {
            PlayerEquipData equipData = EquipListTBL.GetData(currEquipUID);
            if (null == equipData)
                return 0;

            int nextEquipID = 0;
            // With no direct transcend target, the next equipment is the first table entry of the
            // same type, one grade higher, with the same stat type as the first added stat. This
            // needs addStat to have at least one entry.
            if (0 >= equipData.transcendItemID)
            {
                List<PlayerEquipData> dataList = EquipListTBL.GetDataList(equipData.equipType, equipData.grade + 1, (int)equipData.addStat[0].statType);
                // No candidate at the next grade leaves the result at 0, the same value returned
                // for an unknown current ID.
                if (0 < dataList.Count)
                    nextEquipID = dataList[0].uniqueID;
            }
            else
            {
                nextEquipID = equipData.transcendItemID;
            }
            return nextEquipID;
        }

        static public bool GetUpgradeCostInfo(int equipGrade, int equipType, out int costType, out long costValue)
        {
            // Outputs are set first so they are defined even when the method returns false.
            costType = 0;
            costValue = 0;

            EquipPartsGradeData gradeData = EquipPartsGradeTBL.GetData(equipGrade, equipType);
            if (null == gradeData)
                return false;

            // Gold wins whenever its cost is zero or more, and cash is used only when gold is
            // negative. If both are negative, the method still returns true with type 0 and value
            // 0.
            if (0 <= gradeData.needCostGold)
            {
                costType = 101;
                costValue = gradeData.needCostGold;
            }
            else if (0 <= gradeData.needCostCash)
            {
                costType = 102;
                costValue = gradeData.needCostCash;
            }
            return true;
        }

        static public bool GetUpgradeRestoreCostInfo(int equipGrade, int equipType, out int costType, out long costValue)
        {
            costType = 0;
            // -1 marks "no restore cost", unlike the upgrade cost default of 0. Callers tell the
            // two apart by value, since the method returns true whenever the row exists.
            costValue = -1;

            EquipPartsGradeData gradeData = EquipPartsGradeTBL.GetData(equipGrade, equipType);
            if (null == gradeData)
                return false;

            // A restore cost is reported only when the cost is non-negative and the cost type is a
            // positive code; the code is converted to an item effect category.
            if (0 <= gradeData.restoreCost && 0 < gradeData.restoreCostType)
            {
                costType = (int)ConvertByCostType(gradeData.restoreCostType);
                costValue = gradeData.restoreCost;
            }
            return true;
        }

        static private ITEM_EFFECT_CATEGORY ConvertByCostType(int costType)
        {
            switch (costType)
            {
                // Codes 1, 2 and 3 map to game money, cash and mileage; any other code falls back
                // to game money.
                case 1: return ITEM_EFFECT_CATEGORY.GameMoney;
                case 2: return ITEM_EFFECT_CATEGORY.Cash;
                case 3: return ITEM_EFFECT_CATEGORY.Mileage;
                default: return ITEM_EFFECT_CATEGORY.GameMoney;
            }
        }

        static public EquipEventInfo GetEquipEventInfo(EquipEventType evType)
        {
            return equipMgr.GetEquipEventInfo(evType);
        }

        static public ItemTBLData GetItemTBLDataByEquipID(int equipID)
        {
            // A linear scan of the PlayerEquip item category for the first entry whose effect
            // value equals the equipment ID. It returns null when nothing matches.
            var list = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.PlayerEquip);
            if (0 < list.Count)
            {
                foreach (var item in list)
                {
                    if (item.itemEffectValue == equipID)
                        return item;
                }
            }
            return null;
        }

        /// <summary> 장비 등급 atlas 설정 </summary>
        static public UISprite SetEquipGrade(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                // The grade atlas is assigned only when the sprite has no atlas or its texture is
                // missing, so an atlas set elsewhere is kept.
                if (null == ui.atlas || null == ui.atlas.texture)
                {
                    ui.atlas = GetEquipGradeAtlas();
                }
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            // The same sprite is returned so calls can be chained; a null sprite is returned
            // unchanged.
            return ui;
        }

        /// <summary> 장비 등급 atlas 얻기 </summary>
        static public UIAtlas GetEquipGradeAtlas()
        {
            // Loads the atlas prefab on every call and gives null when the asset or its UIAtlas
            // component is absent.
            GameObject go = AssetLoader.LoadAsset<GameObject>("UIAtlas", "A_EQUIP");
            return null == go ? null : go.GetComponent<UIAtlas>();
        }
    }
}
