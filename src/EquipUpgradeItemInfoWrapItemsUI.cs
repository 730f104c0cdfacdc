/*
 * Lays out a fixed row of equipment upgrade slots. Init instantiates one EquipUpgradeItemListUI
 * from itemPrefab under each root object, and Apply fills the slots from a list of equipment,
 * hiding any slot that gets no data. A click on any filled slot is passed up through onClickItem.
 * Init must run before Apply, or no slot is ever shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipUpgradeItemInfoWrapItemsUI : UIBase
{
    #region Editor
    [SerializeField] GameObject[] object_ItemRoots;
    [SerializeField] UIGrid uiGrid;

    [SerializeField] UIBase itemPrefab;
    #endregion Editor

    #region Delegate
    public Action<EquipBase> onClickItem;
    #endregion Delegate

    #region Property
    public int slotCount
    {
        get { return null != object_ItemRoots ? object_ItemRoots.Length : 0; }
    }
    #endregion Property
    
    #region Variable
    List<EquipUpgradeItemListUI> itemEquipInfos;
    #endregion Variable


    #region Public Method
    public override void Init()
    {
        base.Init();

        if( null == itemEquipInfos )
            itemEquipInfos = new List<EquipUpgradeItemListUI>();

        if (null != object_ItemRoots && 0 < object_ItemRoots.Length)
        {
            for (int i = 0; i < object_ItemRoots.Length; ++i)
            {
                EquipUpgradeItemListUI ui = UIUtil.GetPrefab<EquipUpgradeItemListUI>(object_ItemRoots[i], new UIResc(itemPrefab));
                // A root whose prefab yields no component is skipped, leaving fewer items than
                // roots.
                if (null != ui)
                    itemEquipInfos.Add(ui);
            }
        }
    }

    public void Apply(List<EquipBase> lstData)
    {
        Reset();

        int iMaxData = (null != lstData ? lstData.Count : 0);
        // The shown count is the smallest of the data size, the root count and the created item
        // count. Example: 5 items with 4 roots and 4 created slots show the first 4 and ignore the
        // fifth.
        int iCount = Mathf.Min(iMaxData, Mathf.Min(slotCount, (null != itemEquipInfos) ? itemEquipInfos.Count : 0));

        if (0 >= iCount)
            return;

        for (int i = 0; i < iCount; ++i)
        {
            itemEquipInfos[i].SetActive(true);
            itemEquipInfos[i].Apply(lstData[i]);
            itemEquipInfos[i].onClickItem = OnClickItem;
        }
    }
    
    /// <summary>
    /// Safe to call before Init; it only hides slots that already exist.
    /// </summary>
    public void Reset()
    {
        if (null != itemEquipInfos && 0 < itemEquipInfos.Count)
        {
            foreach (var item in itemEquipInfos)
                item.SetActive(false);
        }
    }
    #endregion Public Method

    #region Callback
    public void OnClickItem(EquipBase data)
    {
        if (null != onClickItem)
            onClickItem(data);
    }
    #endregion Callback
}
