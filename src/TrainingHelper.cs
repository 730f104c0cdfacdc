/*
 * Holds the player's choice of how many of each time-shortening item to spend on one training
 * slot. It keeps one HelpItem per item table entry, in the given order, and each HelpItem tracks
 * the owned stack, the chosen count and the minutes saved. Reset binds a slot and reloads owned
 * stacks. Action sums the saved minutes and, once that total reaches the slot's remaining time,
 * blocks further additions on every item. UsedItems returns the non-zero choices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unit;
using LitJson;

//---------------------------------------------------------------------
//	@brief		Training Helper (keyword : item max => 3個)
//	@note
//---------------------------------------------------------------------
public class TrainingHelper
{
    /// <summary>
    /// Lookup hook for owned items. When set, it replaces the ItemManager lookup in
    /// GetTrainingItem.
    /// </summary>
    public delegate ItemData dgGetTrainingItem( int itemID );
    // unit-test.
    public static dgGetTrainingItem getTrainingItem = null;

    public TrainingHelper( List<ItemTBLData> itemTBLlist )
    {
        // With a null list, items stays unset. The other members iterate items, so they need a
        // helper built from a non-null list.
        if( itemTBLlist == null )
        {
            return;
        }

        items = new List<HelpItem>( itemTBLlist.Count );
        foreach( var data in itemTBLlist )
        {
            // Only the table uID is kept here; owned data is loaded later by Reset.
            items.Add( new HelpItem( data.uID ) );
        }
    }

    List<HelpItem> items { get; set; }
    TrainingSlotData slotData { get; set; }
    public int shortenTime { get; private set; }
    public bool isUsable    // 사용 가능한지 판단한다.
    { get { return ( 0 < shortenTime ) ? ( true ) : ( false ); } }

    /// <summary>
    /// Must run before Action, which does nothing without a bound slot; owned stacks are loaded
    /// only here.
    /// </summary>
    public void Reset( TrainingSlotData data )
    {
        slotData = data;
        shortenTime = 0;
        
        foreach( var item in items )
        {
            item.Reset();
        }
    }

    public void Action()
    {
        if( slotData == null )
        {
            return;
        }

        // 슬롯당 플레이어가 변경될 수 있기때문에 업데이트 필요!
        CalculateTime();

        // 완료시간을 초과했는 지 판단한다.
        var remainTime = slotData.expireTimer.remainTime; 
        var usedTime = new TimeSpan( 0, shortenTime, 0 );
        // Example: with 50 minutes remaining and 60 chosen this is true, so every item's up button
        // is blocked while the down buttons still work.
        var lessTimeToRemainSlot = ( remainTime <= usedTime ) ? ( true ) : ( false );
        foreach( var item in items )
        {
            item.OnPlusBreak( lessTimeToRemainSlot );
        }
    }

    // 조작이 필요할 경우..
    public HelpItem At( int index )
    {
        if( index < 0 || items.Count <= index )
        {
            return null;
        }
        return items[index];
    }

    public List<ItemData> UsedItems()
    {
        // 3 is only the initial capacity. One entry is added per item with a positive count.
        var list = new List<ItemData>( 3 );

        foreach( var item in items )
        {
            if( 0 < item.usedCount )
            {
                // Each entry carries the owned item's unique id, or 0 when the player does not own
                // the item.
                list.Add( new ItemData( item.uniqueID, item.itemID, item.usedCount, 0, 0, 0, false ) );
            }
        }

        return list;
    }

    void CalculateTime()
    {
        shortenTime = 0;
        foreach( var item in items )
        {
            shortenTime += item.shortenTime;
        }
    }

    static ItemData GetTrainingItem( int itemID )
    {
        if( getTrainingItem != null )
        {
            return getTrainingItem( itemID );
        }

        return Singleton<ItemManager>.Inst.GetItemByItemID( itemID );
    }

    //----------------------------------------------------------------------------------
    //	@breif	item inner-class decl
    //----------------------------------------------------------------------------------
    public class HelpItem
    {
        public HelpItem( int itemID )
        {
            this.itemID = itemID;
            this.itemData = null;
            this.usedCount = 0;
            this.shortenTime = 0;
            this.isPlusBreak = false;
        }

        public int itemID { get; private set; }
        public ItemData itemData { get; private set; }
        public bool isValid { get { return ( itemData != null ) ? ( true ) : ( false ); } }
        public int uniqueID { get { return ( itemData != null ) ? ( itemData.nUniqueID ) : ( 0 ); } }
        public int holdCount { get { return ( itemData != null ) ? ( itemData.nStackCount ) : ( 0 ); } }  // 홀드 개수.
        public int usedCount { get; private set; }     // 사용 개수.
        public int remainCount { get{ return ( this.holdCount - this.usedCount ); } }  // 남은 장수.
        public int shortenTime { get; private set; }      // 감소 시간.
        public bool isPlusBreak { get; private set; }
        public bool isPlusEnable
        {
            get { return ( 0 < remainCount && isPlusBreak == false ) ? ( true ) : ( false ); }
        }

        public bool isMinusEnable
        {
            get { return ( 0 < usedCount ) ? ( true ) : ( false ); }
        }

        public void Reset()
        {
            // Reloads the owned item. It is null when the player has none, which makes holdCount
            // and remainCount 0.
            itemData = GetTrainingItem( itemID );
            usedCount = 0;
            shortenTime = 0;
            isPlusBreak = false;
        }

        /// <summary>
        /// Checks only remainCount. The plus-break limit is applied through isPlusEnable on the
        /// button, not here.
        /// </summary>
        public bool OnPlus()
        {            
            if( 0 < remainCount )
            {
                ++usedCount;
                return CalculateTime();
            }

            return false;
        }

        public bool OnMinus()
        {
            if( 0 < usedCount )
            {
                --usedCount;
                return CalculateTime();
            }

            return false;
        }

        public void OnPlusBreak( bool value )
        {
            isPlusBreak = value;
        }

        /// <summary>
        /// Minutes saved are the item's effect value times the chosen count, so effect 30 with 2
        /// chosen gives 60. Without owned data the total stays 0 and false is returned.
        /// </summary>
        bool CalculateTime()
        {
            shortenTime = 0;

            if( itemData == null )
            {
                return false;
            }

            shortenTime = ( itemData.nItemEffValue * usedCount );
            return true;
        }
    }
}
