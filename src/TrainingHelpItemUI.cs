/*
 * One row of the help-item list: it shows an item's icon and grade, how many remain and how many
 * are chosen, and enables its up and down buttons from the bound TrainingHelper.HelpItem. A click
 * changes the shared HelpItem first and then notifies the owner through onClickUp or onClickDown;
 * in the list, that notification triggers a full refresh.
 */
using UnityEngine;
using Manage;
using Unit;
using App;
using UnityEngine.SceneManagement;
using LitJson;


//---------------------------------------------------------------------
//	@brief		Training Help Item UI
//	@note
//---------------------------------------------------------------------
public class TrainingHelpItemUI : UIDragScrollView
{
	//----------------------------------------------------------------------
	//	@brief	public		variable
	//----------------------------------------------------------------------
    public delegate void dgOnClick();
    public dgOnClick onClickUp;
    public dgOnClick onClickDown;

	//----------------------------------------------------------------------
	//	@brief	public		property
	//----------------------------------------------------------------------
    public int helpItemID { get { return ( helpItem != null ) ? ( helpItem.itemID ) : ( 0 ); } }

	//----------------------------------------------------------------------
	//	@brief	private		UI link
	//----------------------------------------------------------------------
    [SerializeField] private UILabel label_Amount;
    [SerializeField] private UILabel label_UseCnt;
    [SerializeField] private UITexture texture_Item;
    [SerializeField] private UISprite sprite_Grade;
    [SerializeField] private UIButton btn_Down;
    [SerializeField] private UIButton btn_Up;

    //----------------------------------------------------------------------
    //	@brief	private		variable
    //----------------------------------------------------------------------
    TrainingHelper.HelpItem helpItem;
    
	//----------------------------------------------------------------------
	//	@brief	public		function
	//----------------------------------------------------------------------
    public void Init()
    {
        // Unbinds the item and blanks both counters, so a pooled row shows nothing until Apply.
        helpItem = null;
        UIUtil.SetLabel( label_Amount, string.Empty );
        UIUtil.SetLabel( label_UseCnt, string.Empty );
    }

    public void Clear()
    {
        helpItem = null;
    }

	//----------------------------------------------------------------------
	//	@brief	private		GUI inspector event
	//----------------------------------------------------------------------
    public void Set_ItemIcon( ItemTBLData data )
    {
        UIUtil.SetTexture( texture_Item, Manage.Utility.GetItemIcon(data.itemIcon), false );
        Equip.Utility.SetEquipGrade( sprite_Grade,Manage.Utility.GetEquipGradeIconName(data), true );
    }

    public void Apply( TrainingHelper.HelpItem item )
    {
        // The assert flags a null item. The null check below still handles that case by leaving
        // the row unbound.
        App.Utility.Assert( null != item );

        helpItem = item;
        if( helpItem == null )
        {
            return;
        }

        ItemTBLData itemData = ItemTBL.GetData( helpItem.itemID );
        // Icon and grade are set only when the id has a table row; otherwise the previous texture
        // stays.
        if( itemData != null )
        {
            Set_ItemIcon( itemData );
        }

        Refresh();
    }

    public void Refresh()
    {
        if( helpItem == null )
        {
            return;
        }

        // Remaining is holdCount minus usedCount, shown as X followed by the number, so 5 held
        // with 2 chosen shows X3.
        UIUtil.SetLabel( label_Amount, string.Format( "X{0}", helpItem.remainCount ) );
        UIUtil.SetLabel( label_UseCnt, helpItem.usedCount.ToString() );
        // Up is enabled only when stock remains and the helper has not set plus-break. Down is
        // enabled only when at least one is chosen.
        UIUtil.SetButton( btn_Up, helpItem.isPlusEnable );
        UIUtil.SetButton( btn_Down, helpItem.isMinusEnable );
    }

    public void OnClick_Up()
    {
        if( helpItem == null )
        {
            return;
        }

        // OnPlus ignores the click when nothing remains, but the owner is notified either way, so
        // the list still refreshes.
        helpItem.OnPlus();

        if( onClickUp != null )
        {
            onClickUp();
        }
    }

    public void OnClick_Down()
    {
        if( helpItem == null )
        {
            return;
        }

        helpItem.OnMinus();

        if( onClickDown != null )
        {
            onClickDown();
        }
    }
}
