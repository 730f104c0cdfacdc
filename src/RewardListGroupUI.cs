/*
 * Fills a scrolling grid with one VersusWeeklyRewardListItem for each rank kind 0 to 4, all built
 * from one VersusInfo. Init creates the item pool once and sets the header labels. Apply depends
 * on that pool: it clears the old rows, adds five new ones and then resets the scroll view.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardListGroupUI : UIBase
{
    [SerializeField]
    private UILabel                             label_List;
    [SerializeField]
    private UILabel                             label_Result;
    [SerializeField]
    private UILabel                             label_Reward;

    [SerializeField]
    private UIScrollView                        uiScrollView;
    [SerializeField]
    private UIGrid                              uiGrid;
    [SerializeField]
    private UIBase                              prefab_ListItem;

    private GameObjectPool                      pool_ListItem;

    public override void Init()
    {
        base.Init();

        if (pool_ListItem == null)
        {
            // The pool is created only on the first Init, so later Init calls reuse the existing
            // rows.
            pool_ListItem = GameObjectPool.MakeComponent(gameObject, UIManager.LoadOBJ(new UIResc(prefab_ListItem)), 5, 1);
        }

        SetDefaultUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    private void ClearListItem()
    {
        // The grid is repositioned only when Remove reports that it succeeded.
        var ok = pool_ListItem.Remove(uiGrid.gameObject);
        if (ok == true)
        {
            uiGrid.Reposition();
        }
    }
    
    private void SetDefaultUI()
    {
        UIUtil.SetLabel(label_List,     912080);
        UIUtil.SetLabel(label_Result,   912081);
        UIUtil.SetLabel(label_Reward,   912082);
    }

    public void Apply(VersusInfo vsInfo)
    {
        ClearListItem();

        // The loop casts 0 through 4 to eRankKind, so it depends on those five values being the
        // rank kinds.
        for (int i = 0; i < 5; i++)
        {
            AddItem((Versus.eRankKind)i, vsInfo);
        }

        RefreshScrollUI();
    }
    
    private void AddItem(Versus.eRankKind eType, VersusInfo vsInfo)
    {
        var addObject = pool_ListItem.AddChild(uiGrid.gameObject);
        if (addObject != null)
        {
            var item = addObject.GetComponent<VersusWeeklyRewardListItem>();
            if (item != null)
            {
                item.Apply(eType, vsInfo);
            }
        }
    }
    
    private void RefreshScrollUI()
    {
        if (uiScrollView != null)
        {
            uiScrollView.ResetPosition();
        }

        if (uiGrid != null)
        {
            uiGrid.repositionNow = true;
        }

        // Scrolling is enabled only when the grid holds more than five children. With exactly the
        // five rows Apply adds, it stays off.
        uiScrollView.enabled = (uiGrid.transform.childCount > 5);
    }
}
