/*
 * Singleton holding every owned EquipBase in one list, plus equipment event entries keyed by event
 * type. Both collections are created lazily through their properties, so the getters never return
 * null. Lookups are linear scans that return the first match. Equipping only sets playerUniqueID.
 * OnEquip first removes from the list whatever equipment of the same type the player already had.
 * AddEquip refuses an ID already held by a valid entry, and refuses equipment whose table rows did
 * not resolve.
 */
using System.Collections.Generic;
using UnityEngine;

public class EquipManager : Singleton<EquipManager>
{
    Dictionary<int, EquipEventInfo> lstEventInfos;
    List<EquipBase> lstEquips;
    /// <summary>
    /// Created on first access, so callers can read it without checking for null.
    /// </summary>
    public Dictionary<int, EquipEventInfo> eventInfos
    {
        get
        {
            if (this.lstEventInfos == null)
                this.lstEventInfos = new Dictionary<int, EquipEventInfo>();

            return this.lstEventInfos;
        }
    }
    /// <summary>
    /// A null argument is ignored. For an existing type, the stored entry keeps its own timer and
    /// only its value and stored seconds are copied from the new info. Otherwise the new object
    /// itself is stored.
    /// </summary>
    public void SetEventInfo(EquipEventInfo evInfo)
    {
        bool isUpdate = false;

        if (evInfo != null)
        {
            EquipEventInfo equipEvInfo;
            // The byte type is widened to the int key.
            if (this.eventInfos.TryGetValue(evInfo.eventType, out equipEvInfo))
            {
                equipEvInfo.eventValue = evInfo.eventValue;
                equipEvInfo.remainSecond = evInfo.remainSecond;
                isUpdate = true;
            }

            if (!isUpdate)
                this.eventInfos.Add(evInfo.eventType, evInfo);
        }
    }
    public void SetEventInfo(byte type, int addValue, int remainSecond)
    {
        EquipEventInfo evInfo = new EquipEventInfo(type, addValue, remainSecond);
        this.SetEventInfo(evInfo);
    }
    /// <summary>
    /// The enum is cast to int, so its values must match the byte types stored by SetEventInfo.
    /// </summary>
    public EquipEventInfo GetEquipEventInfo(EquipEventType type)
    {
        EquipEventInfo evInfo;
        if (this.eventInfos.TryGetValue((int)type, out evInfo))
            return evInfo;

        return null;
    }
    /// <summary>
    /// False when there is no entry; otherwise it reports whether that entry's timer is still
    /// running.
    /// </summary>
    public bool IsEvent(EquipEventType type)
    {
        EquipEventInfo evInfo;
        if (this.eventInfos != null && 0 < eventInfos.Count)
            if(this.eventInfos.TryGetValue((int)type, out evInfo))
            {
                return evInfo.isEvent;
            }
            
        return false;
    }
    public List<EquipBase> equips
    {
        get
        {
            if (this.lstEquips == null)
                this.lstEquips = new List<EquipBase>();

            return this.lstEquips;
        }
    }

    /// <summary>
    /// Does nothing; the collections are created on first access.
    /// </summary>
    public void Initialize()
    {

    }

    /// <summary>
    /// Empties both collections but keeps the instances.
    /// </summary>
    public void Clear()
    {
        if (this.lstEquips != null)
            this.lstEquips.Clear();

        if (this.lstEventInfos != null)
            this.lstEventInfos.Clear();
    }

    public EquipBase FindEquip(int uID)
    {
        if (this.equips != null && 0 < this.equips.Count)
        {
            foreach (EquipBase eq in this.equips)
            {
                if (eq.uniqueID == uID)
                    return eq;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first equipment of that type owned by that player.
    /// </summary>
    public EquipBase FindPlayerEquipByType(int equipType, int playerUniqueID)
    {
        if (this.equips != null && 0 < this.equips.Count)
        {
            foreach(EquipBase eq in this.equips)
            {
                if (eq.equipType == equipType && eq.playerUniqueID == playerUniqueID)
                    return eq;
            }
        }

        return null;
    }

    public EquipBase FindPlayerEquipByItemID(int itemID, int playerUniqueID)
    {
        if (this.equips != null && 0 < this.equips.Count)
        {
            foreach(EquipBase eq in this.equips)
            {
                if (eq.itemID == itemID && eq.playerUniqueID == playerUniqueID)
                    return eq;
            }
        }

        return null;
    }

    /// <summary>
    /// Only updates equipment already in the list. An unknown uID returns null without adding
    /// anything. The owner is left unchanged.
    /// </summary>
    public EquipBase SetEquip(int uID, int itemID, int exp = 0, byte transcend = 0)
    {
        EquipBase eqBase = this.FindEquip(uID);
        if(eqBase != null)
        {
            eqBase.SetEquipBase(itemID, exp, transcend);
            return eqBase;
        }

        return null;
    }

    public EquipBase SetEquip(EquipBase setBase)
    {
        // Passes the clamped exp, so a raw value above the cap is lost: raw 130 with cap 100 is
        // stored as 100.
        return this.SetEquip(setBase.uniqueID, setBase.itemID, setBase.exp, setBase.transcend);
    }

    public EquipBase AddEquip(int uID, int itemID, int exp = 0, byte transcend = 0)
    {
        EquipBase eqBase = new EquipBase(uID, itemID, exp, transcend);
        return this.AddEquip(eqBase);
    }

    public EquipBase AddEquip(EquipBase addBase)
    {
        EquipBase findEquip = this.FindEquip(addBase.uniqueID);
        // Only an existing entry that is valid blocks the add.
        if (findEquip != null && findEquip.isValid)
        {
            Debug.LogErrorFormat("[EQUIP] equip is exists! {0}, Org({1},{2}), New({3})", addBase.uniqueID, findEquip.itemID, findEquip.equipID, addBase.itemID);
            return null;
        }            

        // Equipment with no item or equipment row is refused, so the list holds only instances
        // that had both rows when they were added.
        if (!addBase.isValid)
        {
            Debug.LogErrorFormat("[EQUIP] build is failed! ({0},{1})", addBase.uniqueID, addBase.itemID);
            Debug.DebugBreak();
            return null;
        }            

        this.equips.Add(addBase);
        return addBase;
    }

    /// <summary>
    /// Removes the first entry with that uID and returns it, or null if there was none.
    /// </summary>
    public EquipBase RemoveEquip(int uID)
    {
        EquipBase eqBase = null;
        for (int i = 0; i < equips.Count; i++)
        {
            if (equips[i].uniqueID == uID)
            {
                eqBase = equips[i];
                equips.Remove(eqBase);
                break;
            }
        }

        return eqBase;
    }

    public void RemoveEquipByPlayerUID(int playerUID)
    {
        // The IDs are gathered first because removing from the list inside the foreach would make
        // the enumerator throw.
        List<int> eqUIDList = new List<int>();

        if (this.equips != null && 0 < this.equips.Count)
        {
            foreach (EquipBase eq in this.equips)
            {
                if (eq.playerUniqueID == playerUID)
                    eqUIDList.Add(eq.uniqueID);
            }
        }

        foreach(int uid in eqUIDList)
        {
            this.RemoveEquip(uid);
        }
    }

    public EquipBase OnEquip(int eqUID, int pbUID)
    {
        EquipBase eqBase = this.FindEquip(eqUID);
        return this.OnEquip(eqBase, pbUID);
    }

    /// <summary>
    /// Any equipment of the same type the player already wears is removed from the whole list, not
    /// just unequipped, and the given one takes its place.
    /// </summary>
    public EquipBase OnEquip(EquipBase eqBase, int pbUID)
    {
        if(eqBase != null) {
            EquipBase outBase = this.FindPlayerEquipByType(eqBase.equipType, pbUID);
            if (outBase != null)
                this.RemoveEquip(outBase.uniqueID);

            eqBase.playerUniqueID = pbUID;
        }

        return eqBase;
    }

    public EquipBase UnEquip(int eqUID)
    {
        EquipBase eqBase = this.FindEquip(eqUID);
        return this.UnEquip(eqBase);
    }

    /// <summary>
    /// Clears the owner but keeps the equipment in the list.
    /// </summary>
    public EquipBase UnEquip(EquipBase eqBase)
    {
        if(eqBase != null)
        {
            eqBase.playerUniqueID = 0;
        }

        return eqBase;
    }

    public List<EquipBase> GetNoneEquips()
    {
        List<EquipBase> outList = new List<EquipBase>();

        foreach (EquipBase equipBase in this.equips)
        {
            if (!equipBase.isEquip) outList.Add(equipBase);
        }

        return outList;
    }

    public List<EquipBase> GetUsedEquips()
    {
        List<EquipBase> outList = new List<EquipBase>();

        foreach (EquipBase equipBase in this.equips)
        {
            if (equipBase.isEquip) outList.Add(equipBase);
        }

        return outList;
    }

    /// <summary>
    /// GetNoneEquips never returns null, so this builds the filtered list and counts it.
    /// </summary>
    public int GetNoneEquipsCount()
    {
        if (GetNoneEquips() == null)
            return 0;

        return GetNoneEquips().Count;
    }

    public int GetUsedEquipsCount()
    {
        if (GetUsedEquips() == null)
            return 0;

        return GetUsedEquips().Count;
    }

    /// <summary>
    /// Returns null when the inventory is empty but an empty list when nothing matches, so callers
    /// must handle both.
    /// </summary>
    public List<EquipBase> GetEquipsByItemID(int itemID)
    {
        if(this.equips != null && 0 < this.equips.Count)
        {
            List<EquipBase> eqBaseList = new List<EquipBase>();

            foreach (EquipBase eqBase in this.equips)
            {
                if (eqBase.itemID == itemID)
                    eqBaseList.Add(eqBase);
            }

            return eqBaseList;
        }

        return null;
    }

    public List<EquipBase> GetEquipsByEquipID(int equipID)
    {
        if (this.equips != null && 0 < this.equips.Count)
        {
            List<EquipBase> eqBaseList = new List<EquipBase>();

            foreach (EquipBase eqBase in this.equips)
            {
                if (eqBase.equipID == equipID)
                    eqBaseList.Add(eqBase);
            }

            return eqBaseList;
        }

        return null;
    }

    /// <summary>
    /// Every equipment of the same type, with the given one itself taken out when bAdd is false.
    /// </summary>
    public List<EquipBase> GetEquipsByType(EquipBase _eqBase, bool bAdd)
    {
        if(_eqBase != null)
        {
            List<EquipBase> lstEquip = this.GetEquipsByType(_eqBase.equipType);
            if (!bAdd)
                lstEquip.Remove(_eqBase);

            return lstEquip;
        }

        return null;
    }

    public List<EquipBase> GetEquipsByType(int eqUID, bool bAdd)
    {
        return this.GetEquipsByType(this.FindEquip(eqUID), bAdd);
    }

    /// <summary>
    /// Like the other lookups, this returns null for an empty inventory and an empty list for no
    /// match.
    /// </summary>
    public List<EquipBase> GetEquipsByType(int equipType)  
    {
        if(this.equips != null && 0 < this.equips.Count)
        {
            List<EquipBase> eqBaseList = new List<EquipBase>();

            foreach(EquipBase eqBase in this.equips)
            {
                if (eqBase.equipType == equipType) eqBaseList.Add(eqBase);
            }

            return eqBaseList;
        }

        return null;
    }
}
