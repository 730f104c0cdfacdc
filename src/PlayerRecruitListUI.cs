/*
 * Wraps a grid whose rows are PlayerRecruitListItemUI objects taken from a pool created once in
 * Init. Clear returns all rows to the pool, and Add takes one, names it itemName_index and
 * forwards its clicks with that index through onClickItem.
 */
using UnityEngine;

/// <summary>
/// 선수영입 화면들의 목록: 그리드 아래에 PlayerRecruitListItemUI 를 풀에서 꺼내 놓는다.
/// 줄 오브젝트 이름은 "이름_번호" (Goods_0, Scouter_1 ...).
/// </summary>
[System.Serializable]
public class PlayerRecruitListUI
{
    [SerializeField]
    UIGrid          uiGrid      = null;

    GameObjectPool  pool        = null;
    string          itemName    = "Item";

    public dgOnUIEventArg1 onClickItem { get; set; }

    public void Init(GameObject poolRoot, string itemName)
    {
        this.itemName = itemName;
        // A second Init only renames the rows, because the existing pool is kept.
        if (pool == null && poolRoot != null)
            pool = GameObjectPool.MakeComponent(poolRoot, UIManager.LoadOBJ(new UIResc("PlayerRecruit/PlayerRecruitListItemUI")), 5, 5);
    }

    public void Clear()
    {
        // The grid is repositioned only when the pool reports that it removed something.
        if (pool != null && uiGrid != null && pool.Remove(uiGrid.gameObject))
            uiGrid.Reposition();
    }

    public PlayerRecruitListItemUI Add(int index, string title, string desc, string price, bool selectable = true)
    {
        if (pool == null || uiGrid == null)
            return null;

        GameObject go = pool.AddChild(uiGrid.gameObject);
        PlayerRecruitListItemUI item = (go != null) ? go.GetComponent<PlayerRecruitListItemUI>() : null;
        if (item == null)
            return null;

        go.name = string.Format("{0}_{1}", itemName, index);
        item.Init();
        item.Apply(index, title, desc, price, selectable);
        item.onClickItem = OnClickItem;
        // Layout is deferred to the grid's next update instead of repositioning after each row.
        uiGrid.repositionNow = true;
        return item;
    }

    void OnClickItem(int index)
    {
        if (onClickItem != null)
            onClickItem(index);
    }
}
