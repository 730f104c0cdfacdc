/*
 * Lays out a fixed number of equipment rows, one per inspector root object, and fills them from a
 * list. Init creates a row from the prefab under each root and routes each row's selection to this
 * object's onSelectEquip. Apply hides every row, then shows and fills the leading rows that have
 * data. SetSelected forwards the selection state to every row, hidden ones included.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// @brief
///				EquipSelectEquipInventoryUI에서 보여줄 리스트의 아이템.
/// </summary>
public class EquipSelectEquipInfosWrapItemsUI : UIBase
{
    //-------------------------
    // Delegate 선언
    //-------------------------
    public System.Action<EquipBase>                     onSelectEquip;

    //-------------------------
    // InspectorView 변수.
    //-------------------------
    [SerializeField]
    private GameObject[]                                object_ItemRoots;
    [SerializeField]
    private UIGrid                                      uiGrid;
    [SerializeField]
    private UIBase                                      itemPrefab;

    //-------------------------
    // 일반 변수.
    //-------------------------
    private List<EquipSelectEquipInfoItemUI>            itemEquipInfos;


    //-------------------------------------
    /// <summary>
    /// 맴버 변수.
    /// 	
    /// </summary>
    //-------------------------------------
    public int slotCount { get { return ( null != object_ItemRoots ) ? object_ItemRoots.Length : 0; } }

    public override void Init()
    {
        base.Init();

        if( null == itemEquipInfos )
            itemEquipInfos = new List<EquipSelectEquipInfoItemUI>();

        // A root for which GetPrefab returns null gets no row, so itemEquipInfos can be shorter
        // than slotCount.
        if( null != object_ItemRoots && 0 < object_ItemRoots.Length )
        {
            for( int i = 0; i < object_ItemRoots.Length; i++ )
            {
                EquipSelectEquipInfoItemUI item         = UIUtil.GetPrefab<EquipSelectEquipInfoItemUI>( object_ItemRoots[i], new UIResc(itemPrefab), true );
                if( null != item )
                {
                    item.onSelectEquip                  = OnSelectEquip;
                    itemEquipInfos.Add( item );
                }
            }
        }
    }

    public void Apply(List<EquipBase> lstData)
    {
        Reset();

        int iCount          = ( null != lstData ) ? lstData.Count : 0;
        // Only as many rows as the data, the roots and the created rows all allow are filled. For
        // example, 6 entries with 4 roots and 4 rows shows 4 rows and drops the last two entries.
        // An empty or null list leaves every row hidden.
        int iMin            = Mathf.Min( iCount, Mathf.Min( slotCount, ( null != itemEquipInfos ) ? itemEquipInfos.Count : 0 ) );
        if ( 0 < iMin )
        {
            for ( int i = 0; i < iMin; i++ )
            {                
                // This indexes itemEquipInfos by slot, limited to the items Init created.
                itemEquipInfos[i].SetActive(true);
                itemEquipInfos[i].Apply(lstData[i]);
            }
        }
    }

    public void Reset()
    {
        if( null != itemEquipInfos && 0 < itemEquipInfos.Count )
        {
            foreach( var item in itemEquipInfos )
            {
                item.SetActive( false );
            }
        }
    }

    public void SetSelected(PlayerEquipManage.SetInfo setInfo)
    {
        if (null != itemEquipInfos && 0 < itemEquipInfos.Count)
        {
            foreach (var item in itemEquipInfos)
            {
                item.SetSelected(setInfo);
            }
        }
    }

    public void SetSelected(EquipUpgrade.SetInfo setInfo)
    {
        if (null != itemEquipInfos && 0 < itemEquipInfos.Count)
        {
            foreach (var item in itemEquipInfos)
            {
                item.SetSelected( setInfo );
            }
        }
    }

    //-------------------------------------------------
    // Call Event
    //-------------------------------------------------
    public void OnSelectEquip(EquipBase eqListData)
    {
        // The event is forwarded only when a listener is assigned, and it carries the equipment
        // stored in the clicked row.
        if( null != onSelectEquip )
        {
            onSelectEquip(eqListData);
        }
    }
}
