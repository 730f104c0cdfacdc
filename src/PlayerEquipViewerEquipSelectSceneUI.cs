/*
 * The panel behind the equip-select scene. It holds the slot-type buttons and a pooled, scrollable
 * list of parts rows, and turns each GUI click into a call on a public delegate that the scene
 * assigns. Init routes slot-type button clicks here and builds the row pool, so it must run before
 * SetDetailList or ClearDetailList. SetTypeFilter and SetSelected push the scene's SetInfo into
 * the buttons and rows for highlighting.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerEquipViewerEquipSelectSceneUI : UIBase
{
    public delegate void dgClickPos(E_PLAYER_POSITION pos);
    public dgClickPos onClickPos;

    public delegate void dgClickPartsType(PlayerEquipParts type);
    public dgClickPartsType onPartsType;

    public dgOnUIEvent onModelReset;

    public dgOnUIEventArg1 onDetailParts;
    // onDetailParts(partsItemuID)

    public delegate void dgOnFieldType(FieldType type);
    public dgOnFieldType onFieldType;

    public dgOnUIEvent onClickRotation;
    public dgOnUIEvent onReleaseRotation;

    [SerializeField]
    EquipViewPartsTypeItemUI[] uiPartsTypes = null;
    [SerializeField]
    UIScrollView uiTypeScrollView = null;
    [SerializeField]
    UIGrid uiTypeGrid = null;

    
    [SerializeField]
    UIScrollView uiDetailScrollView = null;
    [SerializeField]
    UIGrid uiDetailGrid = null;
    /// <summary>
    /// The pool is created in Init from the PartsDetailItemUI resource, and every detail row comes
    /// from it.
    /// </summary>
    GameObjectPool goPool;

    /// <summary>
    /// Tracks the rows currently shown so SetSelected can re-tint them.
    /// </summary>
    List<EquipViewPartsDetailItemUI> lstDetailItem;

    public override void Init()
    {
        base.Init();

        if (uiPartsTypes != null && 0 < uiPartsTypes.Length)
        {
            foreach (var part in uiPartsTypes)
                part.onParts = OnClickPartsType;
        }

        goPool = GameObjectPool.MakeComponent(base.gameObject, UIManager.LoadOBJ(new UIResc("PartsDetailItemUI")), 11, 10);
        lstDetailItem = new List<EquipViewPartsDetailItemUI>();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Repositions the grid after each button's filter so the visible buttons close up, then
    /// scrolls back to the start.
    /// </summary>
    public void SetTypeFilter(PlayerEquipViewer.SetInfo setInfo, E_PLAYER_POSITION type)
    {
        if (uiPartsTypes != null && 0 < uiPartsTypes.Length)
        {
            foreach (var part in uiPartsTypes)
            {
                part.SetSelected(setInfo.partsType);
                part.ApplyFilter(type);
                uiTypeGrid.Reposition();
            }

            uiTypeScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Returns the old rows to the pool first, so a null or empty list leaves the detail list
    /// blank. A pooled object without the row component is still placed in the grid but is not
    /// tracked.
    /// </summary>
    public void SetDetailList(List<PartsItemData> lstParts)
    {
        ClearDetailList();

        if (lstParts != null && 0 < lstParts.Count)
        {
            foreach (var data in lstParts)
            {
                GameObject goItem = goPool.AddChild(uiDetailGrid.gameObject);
                if (goItem != null)
                {
                    EquipViewPartsDetailItemUI baseUI = goItem.GetComponent<EquipViewPartsDetailItemUI>();
                    if (baseUI != null)
                    {
                        baseUI.Apply(data);
                        baseUI.onPartsDetail = OnClickDetailPartsItem;
                        lstDetailItem.Add(baseUI);
                    }
                }
                uiDetailGrid.Reposition();
            }

            uiDetailScrollView.ResetPosition();
        }
    }

    public void SetSelected(PlayerEquipViewer.SetInfo setInfo)
    {
        if (uiPartsTypes != null && 0 < uiPartsTypes.Length)
        {
            foreach (var part in uiPartsTypes)
                part.SetSelected(setInfo.partsType);
        }

        if (lstDetailItem != null && 0 < lstDetailItem.Count)
        {
            foreach (var item in lstDetailItem)
            {
                item.SetSelected(setInfo);
            }
        }
    }
    // private method

    void ClearDetailList()
    {
        // Forgets the tracked rows and returns the pooled rows under the detail grid. The grid is
        // flagged for repositioning only when the pool reports that it removed something.
        if (lstDetailItem != null && 0 < lstDetailItem.Count)
            lstDetailItem.Clear();

        if (goPool.Remove(uiDetailGrid.gameObject))
            uiDetailGrid.repositionNow = true;
    }

    #region GUI Event Method

    /// <summary>
    /// These position buttons report P, C and batter to the scene.
    /// </summary>
    public void OnClick_Pos_P()
    {
        if (onClickPos != null)
            onClickPos(E_PLAYER_POSITION.ePP_P);
    }

    public void OnClick_Pos_C()
    {
        if (onClickPos != null)
            onClickPos(E_PLAYER_POSITION.ePP_C);
    }

    public void OnClick_Pos_B()
    {
        if (onClickPos != null)
            onClickPos(E_PLAYER_POSITION.ePP_BATTER);
    }

    public void OnClick_FieldHome()
    {
        if (onFieldType != null)
            onFieldType(FieldType.Home);
    }

    public void OnClick_FieldAway()
    {
        if (onFieldType != null)
            onFieldType(FieldType.Away);
    }

    public void OnClick_ModelReset()
    {
        if (onModelReset != null)
            onModelReset();
    }

    /// <summary>
    /// Private forwarders like this one are assigned in code, to the type buttons or to each row,
    /// and not to GUI events.
    /// </summary>
    private void OnClickPartsType(PlayerEquipParts type)
    {
        if (onPartsType != null)
            onPartsType(type);
    }

    private void OnClickDetailPartsItem(int partsUID)
    {
        if (onDetailParts != null)
            onDetailParts(partsUID);
    }

    public void OnClickRotation()
    {
        if (onClickRotation != null)
            onClickRotation();
    }

    public void OnReleaseRotation()
    {
        if (onReleaseRotation != null)
            onReleaseRotation();
    }
    #endregion
}
