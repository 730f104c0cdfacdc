/*
 * Builds one row of a collapsible quick menu. Apply stores a CommonQuickMenuData record, resolves
 * the row kind (Main, Sub or Quick), and colors the background, highlight, arrow, icon and title
 * to match that kind. A Main row holds child rows in its own UITable, and a TweenScale on that
 * table expands or collapses them. A click does not expand the row itself: OnClickItem sends
 * onUpdate the row's data to open or null to close, and QuickMenuUI answers by calling SetSelect
 * on every top-level row, which runs the tween and flips isOpen. Sub and Quick rows instead send
 * their link pair to onClickItem.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class QuickMenuItem : UIBase
{
    /// <summary>
    /// Max only counts the kinds; SetType never assigns it.
    /// </summary>
    public enum type : int
    {
        Main = 0,
        Sub  = 1,
        Quick = 2,

        Max,
    }

    /// <summary>
    /// Receives link_Type and link_Sub_Type of a clicked Sub or Quick row.
    /// </summary>
    public Action<int, int> onClickItem;
    public Action onClickMenuSelectSound;
    public Action onClickOKSound;
    /// <summary>
    /// Called with this row's data to ask for it to open, or with null to ask for every row to
    /// close.
    /// </summary>
    public Action<CommonQuickMenuData> onUpdate;
    public Action onFinished;
    /// <summary>
    /// Held as a single EventDelegate so the tween's finished list gets this one instance.
    /// </summary>
    private EventDelegate onFinishedTween;

    public CommonQuickMenuData data { get; private set; }
    public type itemType { get; private set; }

    public bool isOpen { get; private set; }

    [SerializeField] private UISprite   sprite_BackGround;
    [SerializeField] private UISprite   sprite_Select;
    [SerializeField] private UISprite   sprite_Line;
    [SerializeField] private UISprite   sprite_Arrow;
    [SerializeField] private UISprite   sprite_Icon;
    [SerializeField] private UILabel    label_Title;
    [SerializeField] private UITable    uiTable;
    [SerializeField] private TweenScale tweenScale;

    /// <summary>
    /// Tween length in seconds. Init copies it onto the TweenScale, so changing it afterwards has
    /// no effect until Init runs again.
    /// </summary>
    public float duration = 5f;
    private List<QuickMenuItem> lstItem;
    private bool isInit = false;
    /// <summary>
    /// If tweenScale is unassigned, Init falls back to the TweenScale on uiTable, so uiTable must
    /// be set by then.
    /// </summary>
    public override void Init()
    {
        if (lstItem == null)
            lstItem = new List<QuickMenuItem>();

        onFinishedTween = new EventDelegate(OnFinished);

        if (tweenScale == null)
            tweenScale = uiTable.GetComponent<TweenScale>();

        tweenScale.duration = duration;
        tweenScale.AddOnFinished(onFinishedTween);
        isOpen = false;
        isInit = true;
    }

    /// <summary>
    /// A quickType of Max means the record's own type is used. SetType must run before the other
    /// Set calls because each of them branches on itemType. data must be stored before SetArrow,
    /// which does nothing when data is null.
    /// </summary>
    public void Apply(CommonQuickMenuData data, QuickType quickType = QuickType.Max)
    {
        if (!isInit)
        {
            Init();
        }

        this.data = data;
        SetType(quickType == QuickType.Max ? data.type : quickType);
        SetBG();
        SetSelectBG();
        SetArrow();
        SetIconSprite(data.sprite_Name);
        SetLabel(data.stringID);

        // Sub rows start without the separator line. SetSelect can show it again.
        if (itemType == type.Sub)
            UIUtil.SetActive(sprite_Line, false);
    }

    /// <summary>
    /// Any QuickType other than the three listed leaves itemType as it was, which is Main on a new
    /// row.
    /// </summary>
    private void SetType(QuickType type)
    {
        switch (type)
        {
            case QuickType.Main:
                itemType = QuickMenuItem.type.Main;

                break;

            case QuickType.Sub:
                itemType = QuickMenuItem.type.Sub;

                break;

            case QuickType.Quick:
                itemType = QuickMenuItem.type.Quick;

                break;
        }
    }

    private void SetBG()
    {
        if (sprite_BackGround != null)
        {
            // Sub rows use a fixed dark background; every other kind takes entry 7 of
            // ContentsColorTBL.
            Color color = itemType == type.Sub ? new Color(46f / 255f, 57f / 255f, 71f / 255f) : ContentsColorTBL.GetColor(7);
            UIUtil.SetColor(sprite_BackGround, color);
        }
    }

    private void SetSelectBG()
    {
        if(sprite_Select != null)
        {
            // The highlight color is set per kind now, but the highlight stays hidden until a
            // click or SetSelect shows it.
            Color color = itemType == type.Sub ? new Color(96f / 255f, 119f / 255f, 148f / 255f) : new Color(27f / 255f, 166f / 255f, 254f / 255f);
            UIUtil.SetColor(sprite_Select, color);
            UIUtil.SetActive(sprite_Select, false);
        }
    }

    /// <summary>
    /// Only Main rows show an arrow. When the row is open, a y scale of -1 flips the arrow and it
    /// takes the light table color; when closed, the scale is back to one and the color is dark.
    /// SetSelect calls this again after isOpen changes.
    /// </summary>
    private void SetArrow()
    {
        if(sprite_Arrow != null && data != null)
        {
            if(itemType == type.Main)
            {
                if(isOpen)
                {
                    UIUtil.SetColor(sprite_Arrow, ContentsColorTBL.GetColor(7));
                    sprite_Arrow.transform.localScale = new Vector3(1f, -1f, 1f);
                }
                else
                {
                    UIUtil.SetColor(sprite_Arrow, new Color(46f / 255f, 57f / 255f, 71f / 255f));
                    sprite_Arrow.transform.localScale = Vector3.one;
                }
            }
            else
            {
                UIUtil.SetActive(sprite_Arrow, false);
            }
        }
    }

    private void SetIconSprite(string spriteName)
    {
        if (itemType != type.Sub)
        {
            // A sprite name of "0" means no icon, so the default sprite is used. Sub rows always
            // get the default.
            if (spriteName != "0")
            {
                UIUtil.SetSprite(sprite_Icon, spriteName);
            }
            else
            {
                UIUtil.SetSprite(sprite_Icon, "Q_ICON_012");
            }
        }
        else
        {
            UIUtil.SetSprite(sprite_Icon, "Q_ICON_012");
        }
        return;
    }

    private void SetIcon(Color color)
    {
        if (sprite_Icon != null)
        {
            UIUtil.SetColor(sprite_Icon, color);
        }
    }

    /// <summary>
    /// Main titles are dark; Sub and Quick titles use the table color. SetSelect later replaces
    /// these with white or dark.
    /// </summary>
    private void SetLabel(int stringID)
    {
        Color color = Color.white;

        switch (itemType)
        {
            case type.Main:
                color = new Color(46f / 255f, 57f / 255f, 71f / 255f);
                break;

            case type.Sub:
            case type.Quick:
                color = ContentsColorTBL.GetColor(7);
                break;
        }
        SetLabel(stringID, color);
    }

    private void SetLabel(int stringID, Color color)
    {
        if( label_Title != null)
            UIUtil.SetLabel(label_Title, stringID, color);
    }

    /// <summary>
    /// Takes ready-made text instead of a string ID. Clone uses it for its composed label.
    /// </summary>
    public void SetLabel(string string_Title)
    {
        if (label_Title != null)
            UIUtil.SetLabel(label_Title, string_Title);
    }

    /// <summary>
    /// Parents the child under this row's table, lays out at once, and then Refresh collapses this
    /// row and every nested row.
    /// </summary>
    public void AddItem(QuickMenuItem item)
    {
        if (uiTable == null || item == null)
            return;

        GameObjectUtil.AttachObject(uiTable.gameObject, item.gameObject);
        lstItem.Add(item);
        uiTable.repositionNow = true;
        uiTable.Reposition();
        Refresh();
    }

    public void Refresh()
    {
        isOpen = false;
        // Snaps the tween to its start value so the children appear collapsed without animating.
        tweenScale.Sample(0f, true);

        UIUtil.SetActive(sprite_Select, false);

        // Recurses through nested rows, so one call resets a whole subtree.
        foreach (var item in lstItem)
        {
            item.Refresh();
        }
    }

    /// <summary>
    /// Without data a click does nothing. A Main row only plays a sound and requests open or close;
    /// its look changes when the owner calls SetSelect. A Sub row acts only when onClickItem is
    /// set.
    /// </summary>
    public void OnClickItem()
    {
        if (data != null)
        {
            switch(itemType)
            {
                case type.Main:
                    if(onClickMenuSelectSound != null)
                    {
                        onClickMenuSelectSound();
                    }

                    if(isOpen)
                    {
                        CloseMenu();
                    }
                    else
                    {
                        OpenMenu();
                    }
                    break;
                case type.Sub:

                    if(onClickItem != null)
                    {
                        if (onClickOKSound != null)
                        {
                            onClickOKSound();
                        }

                        onClickItem(data.link_Type, data.link_Sub_Type);
                        UIUtil.SetActive(sprite_Select, true);
                    }
                    break;

                case type.Quick:

                    // Requests the collapse first; the highlight is set after the navigation
                    // callback, so whatever that callback resets does not hide it.
                    CloseMenu();
                    if (onClickItem != null)
                    {
                        if (onClickOKSound != null)
                        {
                            onClickOKSound();
                        }

                        onClickItem(data.link_Type, data.link_Sub_Type);
                        UIUtil.SetActive(sprite_Select, true);
                    }
                    break;
            }
        }
    }

    private void OpenMenu()
    {
        if (onUpdate != null)
            onUpdate(data);
    }

    private void CloseMenu()
    {
        if (onUpdate != null)
            onUpdate(null);
    }

    private void OnFinished()
    {
        if (onFinished != null)
            onFinished();
    }

    /// <summary>
    /// Matching uses == on the record, so null matches no applied row. Apply must have run first,
    /// because both branches read this.data.stringID.
    /// </summary>
    public void SetSelect(CommonQuickMenuData data)
    {
        if (this.data == data)
        {
            SetLabel(this.data.stringID, Color.white);
            SetIcon(Color.white);

            if(sprite_Select != null)
            {
                UIUtil.SetActive(sprite_Select, true);
            }

            if (sprite_Line != null)
            {
                UIUtil.SetActive(sprite_Line, true);
            }

            if (!isOpen)
            {
                // PlayForward starts the expansion, and Sample(0f, false) applies the tween's
                // start value right away.
                tweenScale.PlayForward();
                tweenScale.Sample(0f, false);
                // isOpen changes at once, not when the tween ends, so SetArrow and the next click
                // see the new state while it animates.
                isOpen = true;
            }
            SetArrow();
        }
        else
        {
            SetLabel(this.data.stringID, new Color(46f / 255f, 57f / 255f, 71f / 255f) );
            SetIcon(new Color(46f / 255f, 57f / 255f, 71f / 255f) );
            if (sprite_Select != null)
            {
                UIUtil.SetActive(sprite_Select, false);
            }

            if (sprite_Line != null)
            {
                UIUtil.SetActive(sprite_Line, false);
            }

            // Only a row that is open plays the reverse tween, so a row that is already closed
            // does not animate again.
            if (isOpen)
            {
                tweenScale.PlayReverse();
                isOpen = false;
            }
            SetArrow();
        }
    }
}
