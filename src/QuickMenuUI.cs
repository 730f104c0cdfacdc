/*
 * Builds and drives the quick menu panel. Init fills a pool-backed table with QuickMenuItem rows
 * from CommonQuickMenuTBL, puts each Sub row under the nearest Main row before it, and points
 * every row's callbacks back here. OpenQuickMenu and CloseQuickMenu switch the whole group, and
 * both collapse the rows and lay out the table and scroll view again. When a row asks to open or
 * close, OnUpdate passes that data to SetSelect on every top-level row, so the matching row
 * expands and the others collapse. A navigation click calls AppMove.Action and then closes the
 * menu.
 */
using UnityEngine;
using System.Collections.Generic;

public class QuickMenuUI : UIBase
{
    public bool isOpen { get; private set; }
    public bool isInit { get; private set; }

    [SerializeField] private UIPanel uiPanel;
    [SerializeField] private UIScrollView uiScrollView;
    [SerializeField] private UITable uiTable;
    [SerializeField] private GameObject goItem;
    [SerializeField] private GameObject group_QuickMenu;
    [SerializeField] private UIButton button_QuickMenu;

    private GameObjectPool goPool;
    private List<QuickMenuItem> lstItem;

    /// <summary>
    /// Set true when a row asks to open or close, and false when a row's tween finishes. Nothing in
    /// this class reads it.
    /// </summary>
    public bool isUpdate = false;
    /// <summary>
    /// Flags a layout every frame so the table follows the child tables while they tween.
    /// </summary>
    void Update()
    {
        uiTable.repositionNow = true;
    }

    /// <summary>
    /// The pool must exist before InitList, because AddItem returns early without it.
    /// SetSelect(null) then leaves every row collapsed.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (goPool == null && goItem != null)
        {
            goPool = GameObjectPool.MakeComponent(gameObject, goItem);
        }

        if (lstItem == null)
            lstItem = new List<QuickMenuItem>();

        InitList();

        SetSelect(null);

        isInit = true;
        isOpen = false;
    }

    private void InitList()
    {
        // Table order matters: each Sub entry goes under the last Main entry before it. Null
        // entries are skipped.
        List<CommonQuickMenuData> listData = CommonQuickMenuTBL.GetList();
        for (int i = 0; i < listData.Count; i++)
        {
            if (listData[i] == null)
                continue;

            AddItem(listData[i]);
        }
    }

    /// <summary>
    /// Setting isInit to false makes the next Apply rebuild the rows through Init.
    /// </summary>
    public override void Clear()
    {
        base.Clear();

        if (goPool.Remove(uiTable.gameObject))
        {
            uiTable.repositionNow = true;
        }
        lstItem.Clear();
        isInit = false;
    }

    /// <summary>
    /// Passing -1 keeps the current panel depths. Otherwise the panels sit just above the given
    /// depth: for example, 10 gives the panel 11 and the scroll view's panel 12. The menu always
    /// ends closed.
    /// </summary>
    public void Apply(int depth = -1)
    {
        if (!isInit)
        {
            Init();
        }

        if(depth != -1)
        {
            uiPanel.depth = depth + 1;
            uiScrollView.GetComponent<UIPanel>().depth = depth + 2;
        }
        CloseQuickMenu();
    }

    public void ApplyList()
    {
        for (int i = 0; i < lstItem.Count; i++)
        {
            lstItem[i].Refresh();
        }
    }

    private void RePosition()
    {
        if (uiTable != null)
        {
            uiTable.repositionNow = true;
            uiTable.Reposition();
        }

        if (uiScrollView != null)
        {
            uiScrollView.ResetPosition();
        }
    }

    public void SetActiveButton(bool bActive)
    {
        UIUtil.SetActive(button_QuickMenu, bActive);
    }

    private void AddItem(CommonQuickMenuData data)
    {
        if (goPool == null || goItem == null)
            return;

        GameObject go = goPool.AddChild(uiTable.gameObject);
        QuickMenuItem uiItem = go.GetComponent<QuickMenuItem>();

        if (uiItem == null)
            return;

        // Adds UIDragScrollView when it is missing, so dragging on a row scrolls the list.
        UIDragScrollView comDragScaroll = uiItem.GetComponent<UIDragScrollView>();

        if(comDragScaroll == null)
        {
            uiItem.gameObject.AddComponent<UIDragScrollView>();
        }

        uiItem.Init();
        uiItem.Apply(data);
        uiItem.onClickItem                  = MoveScene;
        uiItem.onClickMenuSelectSound       = OnClickMenuSelectSound;
        uiItem.onClickOKSound               = OnClickOKSound;
        uiItem.onUpdate                     = OnUpdate;
        uiItem.onFinished                   = OnFinished;
        GameObjectUtil.AttachObject(uiTable.gameObject, uiItem.gameObject);

        // Main and Quick rows go into lstItem. A Sub row lives only in its parent's list, so it is
        // reached only through the parent's Refresh, never through SetSelect.
        if(data.type != QuickType.Sub)
        {
            lstItem.Add(uiItem);
        }
        else
        {
            bool isAdd = false;
            // Searching backwards finds the newest Main row, skipping Quick rows. For the order
            // Main A, Sub 1, Main B, Sub 2, Sub 2 goes under B.
            for(int i = lstItem.Count - 1; i >= 0; i--)
            {
                if (lstItem[i].itemType != QuickMenuItem.type.Main)
                    continue;

                lstItem[i].AddItem(uiItem);
                isAdd = true;
                break;
            }

            // A Sub row with no Main row before it stays under uiTable but is in no list.
            if(!isAdd)
            {
                 Debug.LogErrorFormat("{0} AddItem is Failed : {0} {1}", uiItem.data.link_Type, uiItem.data.link_Sub_Type);
            }
        }
    }

    public void OnClickMainMenu()
    {
        OnClickOKSound();
        // Navigates with the fixed pair (100, 0) through the same path a row click uses.
        MoveScene(100, 0);
    }

    public void OnClickQuickMenu()
    {
        OnClickMenuSelectSound();
        if (isOpen == false)
        {
            OpenQuickMenu();
        }
        else
        {
            CloseQuickMenu();
        }
    }

    /// <summary>
    /// The group is activated before the refresh and layout. CloseQuickMenu does the same steps
    /// before deactivating. isOpen is set even when the group is missing.
    /// </summary>
    private void OpenQuickMenu()
    {
        if(group_QuickMenu != null)
        {
            group_QuickMenu.SetActive(true);
            ApplyList();
            SetSelect(null);
            RePosition();
        }
        isOpen = true;
    }

    private void CloseQuickMenu()
    {
        if (group_QuickMenu != null)
        {
            ApplyList();
            SetSelect(null);
            RePosition();
            group_QuickMenu.SetActive(false);
        }
        isOpen = false;
    }
    private void OnUpdate(CommonQuickMenuData data)
    {
        isUpdate = true;

        SetSelect(data);
    }

    private void OnFinished()
    {
        isUpdate = false;
    }

    /// <summary>
    /// Reaches only top-level rows; nested Sub rows are reset only through their parent's Refresh.
    /// </summary>
    private void SetSelect(CommonQuickMenuData data)
    {
        for(int i = 0; i < lstItem.Count; i++)
        {
            lstItem[i].SetSelect(data);
        }
    }

    /// <summary>
    /// Navigates first, then closes, so the menu is reset even when the click came from inside a
    /// row.
    /// </summary>
    private void MoveScene(int link_Type, int link_Sub_Type)
    {
        AppMove.Action(link_Type, link_Sub_Type);
        CloseQuickMenu();
    }

    private void OnClickOKSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    private void OnClickMenuSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    /// <summary>
    /// Works like AddItem but forces Sub styling and a composed two-string label. The row is added
    /// to no list and is handed back to the caller.
    /// </summary>
    private QuickMenuItem Clone(CommonQuickMenuData data)
    {
        GameObject go = goPool.AddChild(uiTable.gameObject);
        QuickMenuItem uiItem = go.GetComponent<QuickMenuItem>();

        if (uiItem == null)
            return null;

        UIDragScrollView comDragScaroll = uiItem.GetComponent<UIDragScrollView>();

        if (comDragScaroll == null)
        {
            uiItem.gameObject.AddComponent<UIDragScrollView>();
        }

        uiItem.Init();
        uiItem.Apply(data, QuickType.Sub);
        uiItem.onClickItem = MoveScene;
        uiItem.onClickMenuSelectSound = OnClickMenuSelectSound;
        uiItem.onClickOKSound = OnClickOKSound;
        uiItem.onUpdate = OnUpdate;
        uiItem.onFinished = OnFinished;

        string label = string.Format("{0} {1}", StringTBL.GetString(data.stringID), StringTBL.GetString(916001));
        uiItem.SetLabel(label);

        return uiItem;
    }
}
