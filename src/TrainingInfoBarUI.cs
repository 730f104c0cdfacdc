/*
 * Shows how many of each trainer item the player holds, one label per trainer item, and forwards
 * the plus button to onAddTrainer. Init_Trainer builds one TrainerItem per trainer-category table
 * entry, sorted by uID, which fixes the label each count lands in. Apply copies stack counts from
 * an item list into those entries and then redraws the labels.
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
//	@brief	Training info-bar UI
//	@note
//---------------------------------------------------------------------
public class TrainingInfoBarUI : UIBase
{
	//----------------------------------------------------------------------
	//	@brief	public		variable
	//----------------------------------------------------------------------
    public dgOnUIEvent onAddTrainer;

    //----------------------------------------------------------------------
    //	@brief	private		object-inspector
    //----------------------------------------------------------------------
    [SerializeField] StringUIs stringUIs;

    /// <summary>
    /// Label i shows Trainers[i], the trainer item with the i-th smallest uID.
    /// </summary>
    [SerializeField] UILabel[] label_GradeValue;

    //----------------------------------------------------------------------
    //	@brief	private		variable
    //----------------------------------------------------------------------
    List<TrainerItem> Trainers;

    //----------------------------------------------------------------------
    //	@brief	public		sub-logics
    //----------------------------------------------------------------------
    public class TrainerItem
    {
        public TrainerItem( int itemID )
        {
            this.itemID = itemID;
            this.itemCount = 0;
        }

        public int itemID { get; private set; }
        public int itemCount { get; set; }

        /// <summary>
        /// Takes the stack count of the first entry with this item id, and no match sets 0. A null
        /// entry ends the scan early and leaves the previous count unchanged.
        /// </summary>
        public void ApplyCount( List<ItemData> itemLst )
        {
            foreach( var item in itemLst )
            {
                if( item == null )
                {
                    return;
                }

                if( item.nItemID == itemID )
                {
                    this.itemCount = item.nStackCount;
                    return;
                }
            }

            this.itemCount = 0;
        }

        public void Reset()
        {
            itemCount = 0;
        }
    }

    //----------------------------------------------------------------------
    //	@brief	interface		function
    //----------------------------------------------------------------------
    public override void Init()
    {
        base.Init();

        StringUIs.SetLabel( stringUIs, 0, 925602 );          // 피로도 소모 완화
        StringUIs.SetLabel( stringUIs, 1, 925605 );          // 훈련성공률 증가
        StringUIs.SetLabel( stringUIs, 2, 925604 );          // 숙련도 증가
        StringUIs.SetLabel( stringUIs, 3, 925603 );          // 훈련시간단축 증가
        
        Init_Trainer();
    }

    public override void Clear()
    {
        base.Clear();
    }

	//----------------------------------------------------------------------
	//	@brief	private		function-initialize
	//----------------------------------------------------------------------
    public void Init_Trainer()
    {
        // Any previous entries are discarded, and 5 is only the initial capacity. With no category
        // list, the list stays empty.
        Trainers = new List<TrainerItem>( 5 );
        
        var list = ItemTBL.GetDataListByCategory( ITEM_EFFECT_CATEGORY.Trainer );
        if( list == null )
        {
            return;
        }

        // Sorting by uID keeps the label order independent of the table order.
        list.Sort( CompareItemUID );
        foreach( var item in list )
        {
            Trainers.Add( new TrainerItem( item.uID ) );
        }
    }

    int CompareItemUID( ItemTBLData a, ItemTBLData b )
    {
        if( a.uID < b.uID )
        {
            return -1;
        }
        else if( a.uID > b.uID )
        {
            return 1;
        }
        
        return 0;
    }

	//----------------------------------------------------------------------
	//	@brief	interface		function-set
	//----------------------------------------------------------------------
    public void Apply( List<ItemData> itemLst )
    {
        foreach( var item in Trainers )
        {
            // A null entry stops the update and also skips Refresh.
            if( item == null )
            {
                return;
            }

            item.ApplyCount( itemLst );
        }

        Refresh();
    }

	//----------------------------------------------------------------------
	//	@brief	interface		function-refresh
	//----------------------------------------------------------------------
    public void Refresh()
    {
        // Refresh can run before Init, so the list is built on demand.
        if( Trainers == null )
        {
            Init_Trainer();
        }

        // Each label reads the entry at its own index, so there must be at least as many trainer
        // items as labels.
        for( int idx = 0; idx < label_GradeValue.Length; idx ++ )
        {
            UIUtil.SetLabel( label_GradeValue[idx], Trainers[idx].itemCount.ToString() );
        }
    }

	//----------------------------------------------------------------------
	//	@brief	private		GUI inspector event
	//----------------------------------------------------------------------
    public void OnClick_Plusbtn()
    {
        // The sound plays even when no listener is set.
        AppSound.PlayUISound( UIEffectSound.Ok );

        if( onAddTrainer != null )
        {
            onAddTrainer();
        }
    }
}
