/*
 * Shows the time-shortening items a player owns for one training slot, lets the player pick how
 * many of each to spend, and reports the choice. Init builds one pooled TrainingHelpItemUI row per
 * eligible item table entry and a TrainingHelper over the same sorted list, so rows and helper
 * entries line up by position. Apply binds a slot and resets the helper, and each arrow click runs
 * Refresh, which recomputes the total saved time and the button states. OK sends the chosen items
 * and the slot index to onClickItemUse after a confirmation message, and Update raises
 * onClickCancel once the bound slot finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Manage;
using Unit;
using App;
using UnityEngine.SceneManagement;
using LitJson;


//---------------------------------------------------------------------
//	@brief 	Training Help Item List UI
//	@note	
//---------------------------------------------------------------------
public class TrainingHelpItemListUI : UIBase
{
    //--------------------------------------------------------------------------
    // public 변수
    //--------------------------------------------------------------------------
    public delegate void OnClick();
    public OnClick	onClickCancel;

    /// <summary>
    /// Receives the slot index and one ItemData per chosen item, already sorted by item id.
    /// </summary>
    public delegate void dgOnClickUseItem(byte slotIndex, List<ItemData> lstItem);
    public dgOnClickUseItem onClickItemUse;
          
    //----------------------------------------------------------------------
    //	@brief	public		property
    //----------------------------------------------------------------------
    public TrainingHelper helper { get; private set; }
    public TrainingSlotData slot { get; private set; }

    public int slotIndex
    {
        get { return ( slot != null ) ? slot.slotIndex : -1; }
    }

    public GameObjectPool goPool { get; private set; }

    //----------------------------------------------------------------------
    //	@brief	private		property
    //----------------------------------------------------------------------
    List<ItemTBLData> itemTBLlist
    {
        // Rebuilt from the tables on every read, so each access allocates and sorts a new list.
        // Init reads it twice, once for the rows and once for the helper, and both reads produce
        // the same order.
        get { return GetItemTBLDataList(); }
    }

    //----------------------------------------------------------------------
    //	@brief	private		Object link pointer
    //----------------------------------------------------------------------
    [SerializeField] private UIGrid uiGrid;
    [SerializeField] private UIScrollView uiScroll;
    [SerializeField] private List<TrainingHelpItemUI> helpItemUIs;

    [SerializeField] private StringUIs stringUIs;
    [SerializeField] private GameObject goNoneTimeRoot;
    [SerializeField] private GameObject goUsedTimeRoot;
    [SerializeField] private UILabel label_shortenTime;

    [SerializeField] private UIButton uiOkButton;

    //----------------------------------------------------------------------
    //	@brief	public		function
    //----------------------------------------------------------------------
    public override void Init()
    {
        base.Init();

        // Rows must exist before the loop below pairs each row with a helper entry by position.
        Init_HelpItemUI();
        helper = new TrainingHelper( itemTBLlist );

        int idx = 0;
        foreach( var item in helpItemUIs )
        {
            if( null == item )
            {
                continue;
            }

            item.Init();
            item.Apply( helper.At(idx++) );

            // Both arrows share one handler. The row has already changed its count before calling
            // back, so the list only needs a full Refresh.
            item.onClickUp = OnClick_ArrowBtn;
            item.onClickDown = OnClick_ArrowBtn;
        }

        StringUIs.SetLabel( stringUIs, 0, 900081 );          // 보유 아이템능력목록
        StringUIs.SetLabel( stringUIs, 1, 900082 );          // 보유 개수/소비 개수
        StringUIs.SetLabel( stringUIs, 2, 925620 );          // 해제 까지 단축시간
        StringUIs.SetLabel( stringUIs, 3, 925658 );          // 단축시간을 초기화 할 수 없습니다.
    }

    public override void Clear()
    {
        foreach( var item in helpItemUIs )
        {
            if( null == item )
            {
                continue;
            }

            item.Clear();
        }

        helper = null;

        base.Clear();
    }

    /// <summary>
    /// Polled every frame. Once the bound slot reports completion it raises onClickCancel, and it
    /// keeps doing so each frame while that slot stays bound and complete.
    /// </summary>
    public void Update()
    {
        if( slot == null )
        {
            return;
        }

        if( slot.isComplete == true )
        {
            OnClick_CancelBtn();
        }
    }

    //----------------------------------------------------------------------
    //	@brief	integrity	item table pointer
    //----------------------------------------------------------------------
    List<ItemTBLData> GetItemTBLDataList()
    {
        // The shortening table supplies item ids, and ids with no row in ItemTBL are dropped.
        var list = TrainingTimeShortenTBL.GetDataList();

        if( 0 < list.Count )
        {
            var lst = new List<ItemTBLData>( list.Count );
            foreach( var id in list )
            {
                var item = ItemTBL.GetData( id );
                if( item != null )
                {
                    lst.Add( item );
                }
            }

            // Sorted by effect value, largest first, through CompareEffectValue.
            lst.Sort( CompareEffectValue );

            return lst;
        }

        // An empty shortening table yields null rather than an empty list.
        return null;
    }

    /// <summary>
    /// Orders descending, so effect values 10, 60 and 30 sort as 60, 30, 10. Equal values compare
    /// as 0, and List.Sort does not keep their relative order.
    /// </summary>
    int CompareEffectValue( ItemTBLData a, ItemTBLData b )
    {
        if( a.itemEffectValue < b.itemEffectValue )
        {
            return 1;
        }
        else if( a.itemEffectValue > b.itemEffectValue )
        {
            return -1;
        }

        return 0;
    }

    void Init_HelpItemUI()
    {
        var IdealChildCount = itemTBLlist.Count;
        var resc = new UIResc( "TeamManage/TrainingHelpItemUI" );
        // The pool is sized to the table count. Each row is then parented under the grid, and a
        // failed AddChild leaves the row list shorter than the table.
        goPool = GameObjectPool.MakeComponent( base.gameObject, UIManager.LoadOBJ( resc ), IdealChildCount, IdealChildCount );
        helpItemUIs = new List<TrainingHelpItemUI>();

        for( var idx = 0; idx < IdealChildCount; idx ++ )
        {
            var go = goPool.AddChild( uiGrid.gameObject );
            if( null != go )
            {
                helpItemUIs.Add( go.GetComponent<TrainingHelpItemUI>() );
            }
        }

        // Scroll and grid are reset only after all rows are added, so the layout covers every row.
        uiScroll.ResetPosition();
        uiGrid.Reposition();
    }

    int GetItemTBLDataCount()
    {
        // Counts the items in the training-help effect category, and a null category list counts
        // as 0.
        var list = ItemTBL.GetDataListByCategory( ITEM_EFFECT_CATEGORY.TraiingHelpItem );

        return ( list == null ) ? 0 : list.Count;
    }

    //----------------------------------------------------------------------
    //	@brief	public		GUI inspector event
    //----------------------------------------------------------------------
    public void Apply( TrainingSlotData slot )
    {
        this.slot = slot;
        // Reset reloads each item's owned stack and zeroes all chosen amounts, so binding a slot
        // always starts with nothing chosen.
        helper.Reset( slot );
        Refresh();
    }

    public void Refresh()
    {
        // Action must run before the rows refresh. It recomputes the total and sets the plus-break
        // flag that each row reads for its up button.
        helper.Action();

        foreach( var item in helpItemUIs )
        {
            if( item != null )
            {
                item.Refresh();
            }
        }

        if( helper.isUsable == true )
        {
            // shortenTime is in minutes and is passed as the minutes argument of TimeSpan(hours,
            // minutes, seconds).
            var remainTimeRemainTime = new System.TimeSpan( 0, helper.shortenTime, 0 );
            // From 60 minutes up, the days/hours/minutes string is used, so 90 gives 0, 1, 30.
            // Below 60 the minutes/seconds string is used, so 45 gives 45, 0.
            UIUtil.SetLabel( label_shortenTime, 60 <= helper.shortenTime ?
                            Manage.Utility.GetStringFormat( 925611, remainTimeRemainTime.Days, remainTimeRemainTime.Hours, remainTimeRemainTime.Minutes ) :
                            Manage.Utility.GetStringFormat( 925635, remainTimeRemainTime.Minutes, remainTimeRemainTime.Seconds )         // {0} 분 {1} 초
                            );
            UIUtil.SetActive( goNoneTimeRoot, false );
            UIUtil.SetActive( goUsedTimeRoot, true );
            UIUtil.SetEnable( uiOkButton, true );
        }
        else
        {
            // With nothing chosen the total is 0, so the no-time view shows and OK is disabled.
            UIUtil.SetActive( goNoneTimeRoot, true );
            UIUtil.SetActive( goUsedTimeRoot, false );
            UIUtil.SetEnable( uiOkButton, false );
        }
    }

    void OnClick_ArrowBtn()
    {
        AppSound.PlayUISound( UIEffectSound.MenuSelect );
        Refresh();
    }

    void OnClick_CancelBtn()
    {
        if( onClickCancel != null )
        {
            onClickCancel();
        }
       
    }

    public void OnClick_OKBtn()
    {
        // Nothing is sent when no item has a positive chosen amount.
        var lst = helper.UsedItems();
        if( lst.Count <= 0 )
        {
            return;
        }

        // OnMessageUI sorts lst in place, so the callback receives the list ordered by item id.
        OnMessageUI( lst );

        if( onClickItemUse != null )
        {
            onClickItemUse( (byte)slotIndex, lst ); 
        }
    }

    //----------------------------------------------------------------------
    //	@brief	public		tutorial details
    //----------------------------------------------------------------------
    public void OnTutorial_UsedItem( int itemID )
    {
        // Triggers the up arrow on every row holding this item id. Each one adds one use and
        // refreshes the list, sound included, exactly as a real click would.
        foreach( var item in helpItemUIs )
        {
            if( item.helpItemID == itemID ) 
            {
                item.OnClick_Up();
            }
        }
    }

    //----------------------------------------------------------------------
    //	@brief	private		message-confirm-ui
    //----------------------------------------------------------------------
    void OnMessageUI( List<ItemData> lst )
    {
        if( lst == null )
        {
            return;
        }

        lst.Sort( CompareByItemData );
        var usedTime = helper.shortenTime;
        // Converts minutes to whole hours by integer division, so 90 gives 1 and anything under 60
        // gives 0.
        var time = ( usedTime != 0 ) ? ( usedTime / 60 ) : ( 0 );
        SetMessageUI( lst, time );
    }

    void SetMessageUI( List<ItemData> tempLst, int usedTime )
    {
        // Only counts one to three have a message string. Any other count shows no message, though
        // OnClick_OKBtn still fires its callback.
        switch( tempLst.Count )
        {
        case 1:
            // The format arguments are each item's name and amount in item id order, followed by
            // the hour count.
            MessageUI.Active( string.Format(Manage.Utility.GetString( 925655 ), Manage.Utility.GetItemName(tempLst[0].nItemID, 0, true), tempLst[0].nStackCount, usedTime),
                              -1f, true, false, null, true );
            break;

        case 2:
            MessageUI.Active( string.Format(Manage.Utility.GetString( 925656 ), Manage.Utility.GetItemName(tempLst[0].nItemID, 0, true), tempLst[0].nStackCount, Manage.Utility.GetItemName(tempLst[1].nItemID, 0, true), tempLst[1].nStackCount, usedTime),
                              -1f, true, false, null, true );
            break;

        case 3:
            MessageUI.Active( string.Format(Manage.Utility.GetString( 925657 ), Manage.Utility.GetItemName(tempLst[0].nItemID, 0, true), tempLst[0].nStackCount, Manage.Utility.GetItemName(tempLst[1].nItemID, 0, true), tempLst[1].nStackCount, Manage.Utility.GetItemName(tempLst[2].nItemID, 0, true), tempLst[2].nStackCount, usedTime),
                              -1f, true, false, null, true );
            break;

        }
    }

    int CompareByItemData( ItemData left, ItemData right )
    {
        if( left.nItemID < right.nItemID )
        {
            return -1;
        }

        if( left.nItemID > right.nItemID )
        {
            return 1;
        }

        return 0;
    }
}
