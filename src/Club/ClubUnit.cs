/*
 * Models a club, its listings and its buffs. ClubUnit groups a club's base record, member and
 * online user lists and buffs; ClubRank and ClubSearch wrap a ClubBase for ranking and search
 * listings. Buffs owns one BuffSlot per slot allowed by ClubLevelUpTBL's maximum, plus a list of
 * IBuff entries. The club level decides how many leading slots are unlocked; equipping works only
 * on those, and list entries are marked Use or Wait by matching their ids against slot buff ids.
 * Lookups by buff type resolve each slot's buffID through ClubBuffTBL.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Club
{
    public class ClubUnit
    {
        public ClubBase clubBase;
        public Users members;
        public Users online;
        public Buffs buffs;

        public ClubUnit(ClubBase clubBase = null)
        {
            // A null argument gets a fresh ClubBase, so clubKey and Clear work on a new unit.
            this.clubBase = (clubBase == null) ? new ClubBase() : clubBase;
            members = new Users(100);
            online = new Users(100);
            buffs = new Buffs();
        }

        /// <summary>
        /// Yields 0 once Destroy has released clubBase.
        /// </summary>
        public int clubKey { get { return (clubBase != null) ? clubBase.clubKey : 0; } }

        /// <summary>
        /// After Destroy, clubBase and members are null, so Clear must not be called on the same
        /// unit again.
        /// </summary>
        public void Destroy()
        {
            if (clubBase != null)
            {
                clubBase.Destroy();
                clubBase = null;
            }

            if (members != null)
            {
                members.Clear();
                members = null;
            }
        }

        public void Clear()
        {
            members.Clear();
            clubBase.Clear();
            buffs.Clear();
        }

        /// <summary>
        /// A buff of this type is equipped in an open slot.
        /// </summary>
        public bool IsUseBuff(ClubBuffType type)
        {
            return null != GetBuffSlotByType(type);
        }

        /// <summary>
        /// The buff of this type equipped in an open slot (the first one), or null.
        /// </summary>
        public ClubBuffData GetBuffSlotByType(ClubBuffType type)
        {
            // Unlike Buffs.GetBuffSlotByType, this version also skips locked slots and does not
            // check club membership.
            if (buffs == null || buffs.buffSlot == null) return null;
            foreach (BuffSlot slot in buffs.buffSlot)
            {
                if (slot.isLock || !slot.isEqiup) continue;
                ClubBuffData data = ClubBuffTBL.GetData(slot.buffID);
                if (data != null && data.buffType == type) return data;
            }
            return null;
        }
    }

    public class ClubRank
    {
        public ClubBase clubBase;
        public int prevRank;

        /// <summary>
        /// A null argument gets a fresh ClubBase; prevRank starts at 0 until a caller sets it.
        /// </summary>
        public ClubRank(ClubBase clubBase = null)
        {
            this.clubBase = (clubBase == null) ? new ClubBase() : clubBase;
            this.prevRank = 0;
        }

        /// <summary>
        /// rank is read live from clubBase.ranking, and is 0 when there is no base.
        /// </summary>
        public int rank { get { return (clubBase != null) ? clubBase.ranking : 0; } }
        public int clubKey { get { return (clubBase != null) ? clubBase.clubKey : 0; } }
    }

    public class ClubSearch
    {
        public ClubBase clubBase;
        public Buffs buffs;
        
        public bool isWait;
        public bool isDetail;

        /// <summary>
        /// A null argument gets a fresh ClubBase, and an empty Buffs is created for the search
        /// entry.
        /// </summary>
        public ClubSearch(ClubBase clubBase = null)
        {
            this.clubBase = (clubBase == null) ? new ClubBase() : clubBase;
            buffs = new Buffs();
            isWait = false;
            isDetail = false;
        }

        public int clubKey { get { return (clubBase != null) ? clubBase.clubKey : 0; } }
    }

    public class BuffSlot
    {
        public int buffID;
        public int buffIdx;
        public int equipIdx;
        /// <summary>
        /// Slots start locked; only Buffs.UnLock opens them, based on the club level.
        /// </summary>
        public bool isLock = true;
        public ExpireTimer expireTimer = new ExpireTimer();

        public BuffSlot()
        {
            this.buffID = 0;
            this.buffIdx = 0;
            this.equipIdx = 0;
            this.isLock = true;
            this.expireTimer = new ExpireTimer();
        }

        public BuffSlot(int buffIdx)
        {
            this.buffID = 0;
            this.buffIdx = buffIdx;
            this.equipIdx = 0;
            this.isLock = true;
            this.expireTimer = new ExpireTimer();
        }

        /// <summary>
        /// A slot counts as equipped when buffID is positive, so 0 means empty.
        /// </summary>
        public bool isEqiup { get { return (0 < buffID) ? true : false; } }
        public void SetLock(bool bLock) { isLock = bLock; }
        /// <summary>
        /// Stores the slot index, the buff id, and starts expireTimer with remainSec.
        /// </summary>
        public void Equip(int idx, int uID, int remainSec)
        {
            equipIdx = idx;
            buffID = uID;
            expireTimer.Active(remainSec);
        }

        /// <summary>
        /// Clears only buffID; equipIdx and the timer keep their values, and IsEquipAtSlot reads
        /// equipIdx.
        /// </summary>
        public void UnEquip()
        {
            buffID = 0;
        }
    }

    public class BuffUserData : IBuff
    {
        #region interface
        public ClubBuffData data { get; set; }
        public BuffType type { get; set; }
        #endregion

        public int count;

        public BuffUserData() { }
        /// <summary>
        /// A uID of 0 returns false without a lookup. Any other id overwrites data with the lookup
        /// result, so a failed lookup leaves data null.
        /// </summary>
        public bool SetData(int uID)
        {
            if (uID == 0) { return false; }
            data = ClubBuffTBL.GetData(uID);
            if (data == null) { return false; }

            return true;
        }
        public void SetType(BuffType type) { this.type = type; }
        public void RefreshCount(int _count) { count = _count; }

    }
    
    public class BuffShopData : IBuff
    {
        #region Interface
        public ClubBuffData data { get; set; }
        public BuffType type { get; set; }
        #endregion

        public GoodsData goodsData;

        public BuffShopData() { }
        /// <summary>
        /// Same lookup rules as BuffUserData.SetData; goodsData is left for the caller to fill.
        /// </summary>
        public bool SetData(int uID)
        {
            if (uID == 0) { return false; }
            data = ClubBuffTBL.GetData(uID);
            if (data == null) { return false; }

            return true;
        }
        public void SetType(BuffType type) { this.type = type; }
    }

    public class Buffs
    {
        #region property
        public List<IBuff> lstBuff { get; private set; }
        public List<BuffSlot> buffSlot { get; private set; }
        public int unLockSlotCount { get; set; }
        /// <summary>
        /// Read from the ClubLevelUpTBL singleton on every access, so the table must be loaded
        /// before a Buffs is built.
        /// </summary>
        public int maxSlotCount { get { return Singleton<ClubLevelUpTBL>.Inst.maxSlotCount; } }
        #endregion

        /// <summary>
        /// One slot is made per allowed index, all locked, with buffIdx equal to its position.
        /// </summary>
        public Buffs()
        {
            lstBuff = new List<IBuff>();
            buffSlot = new List<BuffSlot>(maxSlotCount);

            for (int i = 0; i < maxSlotCount; i++)
            {
                buffSlot.Add(new BuffSlot(i));
            }
        }
        /// <summary>
        /// Must run before Equip can succeed, since unLockSlotCount starts at 0 and Equip then
        /// always returns false.
        /// </summary>
        public void Initialize(int clubLevel)
        {
            UnLock(clubLevel);
        }

        /// <summary>
        /// Succeeds only when idx is below unLockSlotCount and that slot is unlocked. Example: with
        /// 2 unlocked slots, idx 3 stops the loop at i 2 and returns false.
        /// </summary>
        public bool Equip(int idx, int uID, int remainSec)
        {
            for (int i = 0; i < buffSlot.Count; i++)
            {
                if (unLockSlotCount <= i) { break; }
                if (buffSlot[i].isLock) { continue; }
                if (i == idx)
                {
                    buffSlot[i].Equip(idx, uID, remainSec);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Empties only the first unlocked slot holding this buff id.
        /// </summary>
        public void UnEquip(int uID)
        {
            for (int i = 0; i < buffSlot.Count; i++)
            {
                if (!buffSlot[i].isEqiup) { continue; }
                if (buffSlot[i].isLock) { continue; }
                if (buffSlot[i].buffID == uID)
                {
                    buffSlot[i].UnEquip();
                    break;
                }
            }
        }
        /// <summary>
        /// The first buffSlotCount slots are unlocked and the rest locked. For example, a count of
        /// 3 with 5 slots opens 0 to 2 and locks 3 and 4. A level missing from the table leaves
        /// everything unchanged.
        /// </summary>
        public void UnLock(int clubLevel)
        {
            ClubLevelUpData data = ClubLevelUpTBL.GetData(clubLevel);
            if (data == null) { return; }
            unLockSlotCount = data.buffSlotCount;

            for (int i = 0; i < buffSlot.Count; i++)
            {
                buffSlot[i].SetLock(unLockSlotCount <= i ? true : false);
            }
        }

        /// <summary>
        /// Empties every slot, locked or not, without changing any lock state.
        /// </summary>
        public void ResetSlot()
        {
            for (int i = 0; i < buffSlot.Count; i++)
            {
                buffSlot[i].UnEquip();
            }
        }

        /// <summary>
        /// Dropping entries without data keeps data non-null in lstBuff; Get, Remove, IsContainBuff
        /// and SetBuffType all read data.uID without checking it.
        /// </summary>
        public void Add(IBuff _buff)
        {
            if (_buff.data == null) { return; }
            lstBuff.Add(_buff);
        }

        public IBuff Get(int uID)
        {
            for (int i = 0; i < lstBuff.Count; i++)
            {
                if (lstBuff[i].data.uID == uID)
                {
                    return lstBuff[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Every matching entry is removed. The i-- step rechecks the item that shifts into the
        /// freed index; without it, two adjacent matches would leave the second in place.
        /// </summary>
        public void Remove(int uID)
        {
            for (int i = 0; i < lstBuff.Count; i++)
            {
                if (lstBuff[i].data.uID == uID)
                {
                    lstBuff.Remove(lstBuff[i]);
                    i--;
                }
            }
        }

        public void Clear()
        {
            lstBuff.Clear();
        }

        /// <summary>
        /// Adds a zero-count Use entry for each slot buff not yet in the list. Empty slots (id 0)
        /// and ids missing from the table produce entries without data, which Add discards. The
        /// IsContainBuff call also marks buffs already listed as Use.
        /// </summary>
        public void SetBuffEmptyList()
        {
            if (lstBuff == null || buffSlot == null) { return; }

            for (int i = 0; i < buffSlot.Count; i++)
            {
                BuffSlot slot = buffSlot[i];

                if (slot == null) { continue; }
                if (IsContainBuff(slot.buffID)) { continue; }

                BuffUserData _data = new BuffUserData();
                _data.SetData(slot.buffID);
                _data.SetType(BuffType.Use);
                _data.RefreshCount(0);

                Add(_data);
            }
        }

        /// <summary>
        /// Besides answering, it sets the found entry's type to Use as a side effect.
        /// </summary>
        public bool IsContainBuff(int uID)
        {
            for (int i = 0; i < lstBuff.Count; i++)
            {
                if (lstBuff[i].data.uID == uID)
                {
                    lstBuff[i].SetType(BuffType.Use);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each entry becomes Use if any slot holds its id, otherwise Wait. The inner loop writes
        /// Wait for every non-matching slot before the match, but the break after setting Use keeps
        /// the final result right.
        /// </summary>
        public void SetBuffType()
        {
            for (int i = 0; i < lstBuff.Count; i++)
            {
                if (buffSlot.Count == 0)
                {
                    lstBuff[i].SetType(BuffType.Wait);
                }
                else
                {
                    for (int j = 0; j < buffSlot.Count; j++)
                    {
                        if (buffSlot[j].buffID == lstBuff[i].data.uID)
                        {
                            lstBuff[i].SetType(BuffType.Use);
                            break;
                        }
                        else
                        {
                            lstBuff[i].SetType(BuffType.Wait);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only BuffUserData entries carry a count; every entry with this id is updated.
        /// </summary>
        public void RefreshCount(int uID, int remainCount)
        {
            for (int i = 0; i < lstBuff.Count; i++)
            {
                if (lstBuff[i] is BuffUserData == false) { continue; }
                BuffUserData _data = lstBuff[i] as BuffUserData;

                if (_data.data.uID == uID)
                {
                    _data.RefreshCount(remainCount);
                }
            }
        }

        /// <summary>
        /// Returns false when the player is not in a club. Otherwise it checks equipped slots in
        /// order, whether locked or not, against the buff type from ClubBuffTBL.
        /// </summary>
        public bool IsUseBuff(ClubBuffType type)
        {
            if (!Singleton<ClubManager>.Inst.isJoin) { return false; }

            for (int i = 0; i < buffSlot.Count; i++)
            {
                if (buffSlot[i].isEqiup == false) continue;

                ClubBuffData _data = ClubBuffTBL.GetData(buffSlot[i].buffID);

                if (_data == null) continue;

                if (_data.buffType == type)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same membership check and slot scan as IsUseBuff, and returns the first
        /// matching row.
        /// </summary>
        public ClubBuffData GetBuffSlotByType(ClubBuffType type)
        {
            if (!Singleton<ClubManager>.Inst.isJoin) { return null; }
            for (int i = 0; i < buffSlot.Count; i++)
            {
                if (buffSlot[i].isEqiup == false)
                    continue;

                ClubBuffData data = ClubBuffTBL.GetData(buffSlot[i].buffID);

                if (data == null)
                    continue;

                if (data.buffType == type)
                    return data;
            }

            return null;
        }

        /// <summary>
        /// Returns the equipped state of the first slot whose equipIdx equals selIdx. Every slot
        /// starts with equipIdx 0, and Equip sets it to the slot's own index, so selIdx 0 always
        /// matches slot 0 first.
        /// </summary>
        public bool IsEquipAtSlot(int selIdx)
        {
            for (int i = 0; i < buffSlot.Count; i++)
            {
                if (buffSlot[i].equipIdx == selIdx)
                {
                    return buffSlot[i].isEqiup;
                }
            }
            return false;
        }
    }
}
