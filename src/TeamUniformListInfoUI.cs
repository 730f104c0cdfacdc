using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The user's uniforms (not expired, in equip order): a row per uniform ("button_Uniform1"..,
/// a click puts it on the selected roster, a uniform worn there is marked) with its delete
/// button ("button_Delete1"..), and "button_Unequip" takes the roster's uniform off.
/// </summary>
public class TeamUniformListInfoUI : UIBase
{
    [SerializeField] UILabel label_RosterNo;
    [SerializeField] UILabel label_Empty;
    [SerializeField] UIButton button_Unequip;
    [SerializeField] GameObject goRoot_List;

    public Action<int> onEquipUniform;
    public Action<int> onDeleteUniform;

    public int rosterNo { get; private set; }

    List<ItemData> lstItems = new List<ItemData>();
    List<GameObject> rows = new List<GameObject>();

    public override void Init()
    {
        base.Init();
        if (null != button_Unequip)
            EventDelegate.Add(button_Unequip.onClick, () => { if (null != onEquipUniform) onEquipUniform(0); });
    }

    public void Apply(int _rosterNo)
    {
        rosterNo = _rosterNo;
        Refresh();
    }

    public void RefreshRosterNo(int _rosterNo)
    {
        rosterNo = _rosterNo;
        Refresh();
    }

    public void Refresh()
    {
        Manage.App.Uniform.GatherUniformItems(ref lstItems);

        UIUtil.SetLabel(label_RosterNo, rosterNo.ToString());
        UIUtil.SetActive(label_Empty, 0 == lstItems.Count);

        foreach (GameObject row in rows)
        {
            row.SetActive(false);
            Destroy(row);
        }
        rows.Clear();

        for (int i = 0; i < lstItems.Count; ++i)
        {
            ItemData item = lstItems[i];
            int uID = item.nUniqueID;
            UniformBuffData buff = ManageUniformSpecTBL.GetBuffInfo(item.nItemEffValue);
            string text = string.Format("{0} +{1}", (null != buff) ? buff.GetName() : Manage.Utility.GetItemName(item.nItemID, 1), (null != buff) ? buff.Value : 0);
            if (item.xEquipSlot[rosterNo])
                text += " *";
            AddRow("button_Uniform" + (i + 1), text, () => { if (null != onEquipUniform) onEquipUniform(uID); });
            AddRow("button_Delete" + (i + 1), "DELETE", () => { if (null != onDeleteUniform) onDeleteUniform(uID); });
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

    /// <summary>
    /// Nothing of this list opens a box of its own.
    /// </summary>
    public void OnCloseBoxs()
    {
    }
}
