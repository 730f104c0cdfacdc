/*
 * Init creates a pool for row objects and binds three filter buttons. Apply returns the old rows
 * to the pool, sorts the given list by state and then exchange ID, and builds one row per entry;
 * each row sends exchange requests back through onExchangeAction. The filter buttons only play a
 * sound and pass a filter type to onFilterAction, so the owner decides which list to pass to Apply
 * next. Refresh redraws the existing rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 우편함의 아이템 교환 탭: 필터 버튼과 교환 목록 (ExchangeItem_번호; 누르면 교환 창).
/// </summary>
public class ItemExchangeUI : UIBase
{
    [SerializeField]
    UIGrid          uiGrid              = null;
    [SerializeField]
    UIScrollView    uiScrollView        = null;
    [SerializeField]
    UIButton        button_FilterAll    = null;
    [SerializeField]
    UIButton        button_FilterPackage= null;
    [SerializeField]
    UIButton        button_FilterItem   = null;
    [SerializeField]
    GameObject      go_Empty            = null;

    public Action<ItemExchangeData, int>    onExchangeAction    = null;
    public Action<ITEM_FILTER_TYPE>         onFilterAction      = null;

    GameObjectPool              pool_ListItem   = null;
    List<ItemExchangeItemUI>    lstItem         = new List<ItemExchangeItemUI>();

    public override void Init()
    {
        base.Init();

        // The pool is created only once; later Init calls reuse it.
        if (pool_ListItem == null)
            pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc("MailBox/ItemExchangeItemUI")), 5, 5);

        if (button_FilterAll != null) EventDelegate.Add(button_FilterAll.onClick, OnClickFilterAll);
        if (button_FilterPackage != null) EventDelegate.Add(button_FilterPackage.onClick, OnClickFilterPackage);
        if (button_FilterItem != null) EventDelegate.Add(button_FilterItem.onClick, OnClickFilterItem);
    }

    /// <summary>
    /// 교환 목록: 교환할 수 있는 것 먼저, 그 안에서는 교환 번호 순
    /// </summary>
    public void Apply(List<ItemExchangeData> lstData)
    {
        // 우편함 화면이 이 탭을 켜기만 하고 Init 은 부르지 않으면 처음 채울 때 한다.
        if (pool_ListItem == null)
            Init();
        // Returns every current row under the grid to the pool before new rows are built.
        if (pool_ListItem != null && uiGrid != null)
            pool_ListItem.Remove(uiGrid.gameObject);
        lstItem.Clear();

        // Sorts the caller's list in place, so the caller sees the new order too. Two entries with
        // the same state are ordered by ExchangeUID, for example 3 before 7.
        lstData.Sort((l, r) =>
        {
            if (l.state != r.state)
                return l.state.CompareTo(r.state);
            return l.ExchangeUID.CompareTo(r.ExchangeUID);
        });

        for (int i = 0; i < lstData.Count; i++)
        {
            GameObject go = (pool_ListItem != null && uiGrid != null) ? pool_ListItem.AddChild(uiGrid.gameObject) : null;
            ItemExchangeItemUI item = (go != null) ? go.GetComponent<ItemExchangeItemUI>() : null;
            // A row is skipped and not counted when the pool, the grid or its ItemExchangeItemUI
            // component is missing.
            if (item == null)
                continue;

            go.name = string.Format("ExchangeItem_{0}", lstData[i].ExchangeUID);
            // The row's exchange requests pass through OnExchangeAction to whoever set
            // onExchangeAction.
            item.onExchangeAction = OnExchangeAction;
            item.Apply(lstData[i]);

            // 프리팹의 버튼 연결: 줄을 누르면 교환 창
            UIButton button = go.GetComponent<UIButton>();
            // A button is added only when the row has none, and only that added button is bound to
            // the row's exchange click.
            if (button == null)
            {
                button = go.AddComponent<UIButton>();
                EventDelegate.Add(button.onClick, item.OnClickExchangeBtn);
            }
            lstItem.Add(item);
        }

        // The empty marker shows only when no row was built.
        UIUtil.SetActive(go_Empty, 0 == lstItem.Count);
        // repositionNow makes the grid lay itself out on its next update.
        if (uiGrid != null)
            uiGrid.repositionNow = true;
        if (uiScrollView != null)
            uiScrollView.ResetPosition();
    }

    /// <summary>
    /// 교환 뒤: 각 줄의 교환 수와 재료를 다시 그린다.
    /// </summary>
    public void Refresh()
    {
        foreach (ItemExchangeItemUI item in lstItem)
            item.Refresh();
    }

    void OnExchangeAction(ItemExchangeData data, int count)
    {
        // When no listener is set, the request is dropped.
        if (onExchangeAction != null)
            onExchangeAction(data, count);
    }

    void OnFilter(ITEM_FILTER_TYPE type)
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);
        if (onFilterAction != null)
            onFilterAction(type);
    }

    /// <summary>
    /// Max is the value sent for the All filter.
    /// </summary>
    public void OnClickFilterAll() { OnFilter(ITEM_FILTER_TYPE.Max); }
    public void OnClickFilterPackage() { OnFilter(ITEM_FILTER_TYPE.Package); }
    public void OnClickFilterItem() { OnFilter(ITEM_FILTER_TYPE.Item); }
}
