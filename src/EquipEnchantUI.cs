/*
 * Lets the player choose one piece as the target and toggle other pieces as materials, and hands
 * the choice out through two callbacks. All selection state lives in targetUID and materialUIDs.
 * Every click changes that state and calls Refresh, which drops ids whose pieces no longer exist
 * and rebuilds every row from equipMgr. Expup passes the target and material ids to onEquipExpup.
 * Transcend gathers the unique ids of the held material items for the target's grade and type and
 * passes them to onEquipTransend.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The enhance panel of the equipment upgrade screen: a piece is chosen ("button_Target1"..),
/// then the pieces it absorbs ("button_Material1".., a click picks or drops one); Expup raises
/// its experience with them. A piece at full experience is transcended with its grade's
/// materials (Transcend).
/// </summary>
public class EquipEnchantUI : UIBase
{
    [SerializeField] UILabel label_Target;
    [SerializeField] UILabel label_Exp;
    [SerializeField] UIButton button_Expup;
    [SerializeField] UIButton button_Transcend;
    [SerializeField] GameObject goRoot_List;

    /// <summary>
    /// Called with the target uid, a copy of the material uids, and a new empty item list.
    /// </summary>
    public Action<int, List<int>, List<ItemData>> onEquipExpup;
    public Action<int, List<Net.GProtocol.TranscendItemInfo>> onEquipTransend;

    EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }

    /// <summary>
    /// Zero when no target is chosen; Refresh sets it back to zero when FindEquip no longer finds
    /// the piece.
    /// </summary>
    int targetUID;
    List<int> materialUIDs = new List<int>();
    List<GameObject> rows = new List<GameObject>();

    public override void Init()
    {
        base.Init();
        if (null != button_Expup)
            EventDelegate.Add(button_Expup.onClick, OnClickExpup);
        if (null != button_Transcend)
            EventDelegate.Add(button_Transcend.onClick, OnClickTranscend);
    }

    /// <summary>
    /// Clears both selections before redrawing.
    /// </summary>
    public void Apply()
    {
        targetUID = 0;
        materialUIDs.Clear();
        Refresh();
    }

    public void Refresh()
    {
        EquipBase target = equipMgr.FindEquip(targetUID);
        if (null == target)
            targetUID = 0;
        // Pieces that disappeared since they were picked are dropped, so materialUIDs only holds
        // ids equipMgr can still find.
        materialUIDs.RemoveAll(x => null == equipMgr.FindEquip(x));

        UIUtil.SetLabel(label_Target, (null != target) ? Manage.Utility.GetString(target.nameID) : "-");
        UIUtil.SetLabel(label_Exp, (null != target) ? string.Format("{0}/{1}", target.exp, target.maxExpPoint) : "-");
        UIUtil.SetButtonEnable(button_Transcend, null != target && target.isTranscend);

        // Old rows are hidden at once because Destroy takes effect only at the end of the frame,
        // and they would otherwise show beside the new rows.
        foreach (GameObject row in rows)
        {
            row.SetActive(false);
            Destroy(row);
        }
        rows.Clear();

        List<EquipBase> equips = new List<EquipBase>(equipMgr.equips);
        // Sorting a copy by uniqueID keeps the row order and the row names the same between
        // refreshes, without reordering equipMgr's own list.
        equips.Sort((a, b) => a.uniqueID.CompareTo(b.uniqueID));
        // t numbers every piece's target row, and m numbers only material rows. With pieces 5, 7
        // and 9, where 7 is the target and 9 is worn, the rows are Target1 to Target3 and a single
        // Material1 for piece 5.
        int t = 0, m = 0;
        foreach (EquipBase equip in equips)
        {
            // Each row's callback captures this per-piece copy of the id.
            int uID = equip.uniqueID;
            string text = string.Format("{0} {1}/{2}", Manage.Utility.GetString(equip.nameID), equip.exp, equip.maxExpPoint);
            AddRow("button_Target" + (++t), (uID == targetUID) ? text + " *" : text, () => OnClickTarget(uID));
            // The target is never offered as its own material, and worn pieces are never offered
            // as materials.
            if (uID != targetUID && !equip.isEquip)
                AddRow("button_Material" + (++m), materialUIDs.Contains(uID) ? text + " *" : text, () => OnClickMaterial(uID));
        }
    }

    void AddRow(string rowName, string text, EventDelegate.Callback onClick)
    {
        GameObject root = (null != goRoot_List) ? goRoot_List : gameObject;
        GameObject go = new GameObject(rowName);
        go.transform.SetParent(root.transform, false);
        go.AddComponent<UILabel>().text = text;
        EventDelegate.Add(go.AddComponent<UIButton>().onClick, onClick);
        rows.Add(go);
    }

    void OnClickTarget(int uID)
    {
        targetUID = uID;
        // A piece picked as the target leaves the material list, so one piece is never both.
        materialUIDs.Remove(uID);
        Refresh();
    }

    void OnClickMaterial(int uID)
    {
        // Remove returns false when the id is absent, so one click adds the id and the next click
        // on the same row removes it.
        if (!materialUIDs.Remove(uID))
            materialUIDs.Add(uID);
        Refresh();
    }

    void OnClickExpup()
    {
        EquipBase target = equipMgr.FindEquip(targetUID);
        if (null == target)
        {
            // No target chosen: a message is shown and nothing is sent.
            MessageUI.Active(929120, 1.5f, true, false);
            return;
        }
        if (0 == materialUIDs.Count)
        {
            // 재료 장비를 고르지 않았다
            MessageUI.Active(929121, 1.5f, true, false);
            return;
        }
        if (null != onEquipExpup)
            onEquipExpup(targetUID, new List<int>(materialUIDs), new List<ItemData>());
    }

    void OnClickTranscend()
    {
        EquipBase target = equipMgr.FindEquip(targetUID);
        // Returns without a message when there is no target or the target is not ready to
        // transcend.
        if (null == target || !target.isTranscend)
            return;
        if (!Equip.Utility.IsPossibleTranscend(target.grade, target.equipType))
        {
            // 초월 재료가 모자란다
            MessageUI.Active(932141, 1.5f, true, false);
            return;
        }

        List<Net.GProtocol.TranscendItemInfo> items = new List<Net.GProtocol.TranscendItemInfo>();
        List<EquipPartsTranscendData> materials = Equip.Utility.GetUpgradeMaterialItems(target.grade, target.equipType);
        // For each required material, the held item with that item id is looked up and only its
        // unique id is sent. Materials the player does not hold are skipped.
        foreach (EquipPartsTranscendData mat in materials)
        {
            ItemData data = Singleton<ItemManager>.Inst.GetItemByItemID(mat.itemID);
            if (null == data) continue;
            Net.GProtocol.TranscendItemInfo info = new Net.GProtocol.TranscendItemInfo();
            info.uID = data.nUniqueID;
            items.Add(info);
        }
        if (null != onEquipTransend)
            onEquipTransend(targetUID, items);
    }
}
