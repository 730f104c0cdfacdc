/*
 * Popup that shows the user's weekly grade result in turn versus mode. Open activates the UI and
 * calls Apply. Apply finds the grade row for the week's active point, shows that row's gold and
 * item rewards in the item slots, and sets the grade emblems, the point total and a title with the
 * week number. It then adds one list row per active point table entry. Init prepares the item
 * slots hidden before any reward is applied, and Start writes the fixed label texts.
 */
using UnityEngine;
using System.Collections.Generic;

public class TurnVersusGradeResultBoxUI : UIBase
{
    #region inspector
    [SerializeField] UILabel[] label;
    [SerializeField] UILabel label_point;
    [SerializeField] UISprite sprite_grade;
    [SerializeField] UISprite sprite_grade2;
    [SerializeField] UIScrollView scrool;
    [SerializeField] UIGrid grid;
    [SerializeField] GameObjectPool pool;  // 등급 정보
    [SerializeField] BoxBaseFrameUI baseframe;
    /// <summary>
    /// Slot 0 always holds the gold reward, and RewardItem entry i goes to slot i + 1. The array
    /// therefore needs one more slot than RewardItem has entries.
    /// </summary>
    [SerializeField] Unit.ItemUnitUX[] uxItemUnits;
    #endregion inspector

    public static TurnVersusGradeResultBoxUI Open()
    {
        var ui = MainUI.ActiveUI<TurnVersusGradeResultBoxUI>(UI.TurnVersusGradeResultBoxUI, new UIResc("TurnVersus/TurnVersusGradeResultBoxUI"), true);
        if (ui != null)
        {
            ui.Apply();
        }
        return ui;
    }

    public void Start()
    {
        UIUtil.SetLabel(label[0], 912080);
        UIUtil.SetLabel(label[1], 915031);
        UIUtil.SetLabel(label[2], 915032);
        UIUtil.SetLabel(label[3], 912076);
        UIUtil.SetLabel(label[4], 915033);
        UIUtil.SetLabel(label[5], 915034);
    }

    public override void Init()
    {
        base.Init();

        InitItem();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Closing only hides the popup, and Shuts always reports that it was handled.
    /// </summary>
    public override bool Shuts()
    {
        OnClose();
        return true;
    }

    public void Apply()
    {
        TurnVersusActivePointGrade gradeTBL = TurnVersusActivePointGradeTBL.GetDataByPoint(Singleton<TurnVersusManager>.Inst.weeklyResult.activePoint);
        SetItemGold(gradeTBL);
        SetItemReward(gradeTBL);
        // If the emblem atlas cannot be set for MainGradeIcon, the main grade sprite is hidden;
        // the sub grade sprite is still set.
        if (Manage.Utility.SetGradeEmblemAtlas(sprite_grade, gradeTBL.MainGradeIcon) == false)
        {
            UIUtil.SetActive(sprite_grade, false);
        }
        sprite_grade2.spriteName = gradeTBL.SubGradeIcon;
        UIUtil.SetLabel(label_point, Singleton<TurnVersusManager>.Inst.weeklyResult.activePoint);
        baseframe.SetTitleString(Manage.Utility.GetStringFormat(915030, Singleton<TurnVersusManager>.Inst.weeklyResult.weeklyNo));

        // The list is built only once. On a later Apply the grid already has children, so the old
        // rows are kept and the scroll reset is skipped.
        if(grid.transform.childCount != 0)
            return;

        List<TurnVersusActivePoint> listTBL = TurnVersusActivePointTBL.GetDataList();
        for (int i = 0; i < listTBL.Count; i++)
        {
            GameObject item = pool.AddChild(grid.gameObject);
            // weeklyRecord is read by table position, so record i holds the count for table row i.
            item.GetComponent<TurnVersusGradeResultListItem>().Apply(listTBL[i], Singleton<TurnVersusManager>.Inst.weeklyResult.weeklyRecord[i]);
        }

        scrool.ResetPosition();
        grid.Reposition();
    }

    void InitItem()
    {
        for (int i = 0; i < uxItemUnits.Length; ++i)
        {
            uxItemUnits[i].Init( new UIResc(AppResc.uiItemUnit64R), Singleton<ItemToolTip>.Inst );
            // Slots start hidden. A slot whose reward entry is zero gets no Apply call in
            // SetItemReward.
            uxItemUnits[i].goItemRoot.SetActive(false);
        }
    }

    void SetItemGold(TurnVersusActivePointGrade data)
    {
        int item_number = Manage.App.Utility.GetDefaultGoldItemID();
        uxItemUnits[0].Apply(new ItemUnit(item_number, data.RewardGold));
    }

    void SetItemReward(TurnVersusActivePointGrade data)
    {
        for(int i = 0 ; i < data.RewardItem.Length ; i++)
        {
            // Entries of zero or below count as empty and are skipped. For example, RewardItem {0,
            // 7} fills only uxItemUnits[2].
            if(0 < data.RewardItem[i])
            {
                ItemUnit item = new ItemUnit(data.RewardItem[i], data.RewardItemValue[i]);
                uxItemUnits[i + 1].Apply(item);
            }
        }
    }

    public void OnClose()
    {
        SetActive(false);
    }
}
