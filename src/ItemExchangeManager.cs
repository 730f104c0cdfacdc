/*
 * Tracks which item exchanges the player can make. Each ItemExchangeData entry holds one
 * exchange's reward, cost, cap, up to four material requirements and a state, and
 * ItemExchangeManager keys the entries by exchange UID. Initilize rebuilds the table entries.
 * Apply(ExchangeInfo) reloads them, adds the server counts and adds event entries.
 * Refresh(ExchangeResultInfo) records one completed exchange and rechecks every entry's materials
 * against ItemManager's inventory. Get(filter) returns the entries whose reward category fits a
 * filter.
 */
using System;
using System.Collections.Generic;
using Manage;

public class ItemExchangeData
{
    public enum Type
    {
        tbl,
        Evnet,
    }
    public enum State
    {
        Enable,
        Disable,
        Complete,
    }


    /// <summary>
    /// Starts as Enable, the enum's first value. Apply and Refresh can move it to Disable, and
    /// RefreshCurrentCount can move it to Complete.
    /// </summary>
    public Type             type;
    public State            state;
    public int              ExchangeUID;
    public int              CurrentCount;

    public ExpireTimer      RemainTime          = new ExpireTimer();
    public int              RewardItem;
    public int              ExchangeMax;
    public int              Cost;
    /// <summary>
    /// Four material slots. A slot holding UID 0 is empty and imposes no requirement. InvenID keeps
    /// the inventory unique ID of each material that is held.
    /// </summary>
    public int[]            MaterialUID         = new int[ 4 ];
    public int[]            MaterailCount       = new int[ 4 ];
    public int[]            InvenID             = new int[ 4 ];
    public ITEM_FILTER_TYPE itemfilter          = ITEM_FILTER_TYPE.Package;

    /// <summary>
    /// Copies exactly four material entries, so both material arrays passed in must hold at least
    /// four elements or indexing throws.
    /// </summary>
    public void Apply( Type _type, int _ExchangeUID, int _CurrentCount,int _RemainTime, int _RewardItem, int _ExchangeMax, int _Cost, int[] _MaterialUID, int[] _MaterailCount)
    {
        type                = _type;
        ExchangeUID         = _ExchangeUID;
        CurrentCount        = _CurrentCount;
        RewardItem          = _RewardItem;
        ExchangeMax         = _ExchangeMax;
        Cost                = _Cost;
        
        RemainTime.Active( _RemainTime );

        for( int i = 0; i < MaterialUID.Length; i++ )
        {
            MaterialUID[ i ]     = _MaterialUID[ i ];
            MaterailCount[ i ]   = _MaterailCount[ i ];
            // A held material with a smaller stack than required disables the exchange. For
            // example, requiring 5 of a material stacked at 3 sets Disable.
            ItemData data       = Singleton< ItemManager >.Inst.GetItemByItemID( _MaterialUID[ i ] );
            if( data != null )
            {
                if( MaterailCount[ i ] > data.nStackCount )
                {
                    state = State.Disable;
                }
                InvenID[ i ] = data.nUniqueID;
            }
            // 조건에 아이템이 들어가있지 않다면 다 받게 한다.
            // 조건아이템이 0이면 예외처리를 한다.
            else if( MaterialUID[i] != 0 )
            {
                state = State.Disable;
            }
            
        }

        // A reward table filter value of 2 maps to Package and 5 maps to Item. Any other value, or
        // a missing table row, keeps the Package default.
        ItemTBLData ItemData = ItemTBL.GetData( _RewardItem );
        if( ItemData != null )
        {
            if( ItemData.itemFilter == 2 )
            {
                itemfilter = ITEM_FILTER_TYPE.Package;
            }
            else if( ItemData.itemFilter == 5 )
            {
                itemfilter = ITEM_FILTER_TYPE.Item;
            }
        }
        
    }
    public void RefreshCurrentCount( int count )
    {
        // ExchangeMax 0 means there is no cap. Example: max 3, current 2, count 1 gives 3 and
        // marks Complete.
        CurrentCount += count;
        if( ExchangeMax != 0 && CurrentCount >= ExchangeMax)
        {
            state = State.Complete;
        }
    }

    /// <summary>
    /// Rechecks material holdings against current inventory using the same per-slot rules as Apply.
    /// </summary>
    public void Refresh()
    {
        for( int i = 0; i < MaterialUID.Length; i++ )
        {
            ItemData data = Singleton<ItemManager>.Inst.GetItemByItemID( MaterialUID[ i ] );
            if( data != null )
            {
                if( MaterailCount[ i ] > data.nStackCount )
                {
                    state = State.Disable;
                }
            }
            // 조건에 아이템이 들어가있지 않다면 다 받게 한다.
            // 조건아이템이 0이면 예외처리를 한다.
            else if( MaterialUID[i] != 0 )
            {
                state = State.Disable;
            }
        }
    }
}

public class ItemExchangeManager : Singleton< ItemExchangeManager >
{
    //(uid,data)ExchangeTBL의 Exchange UID
    private Dictionary<int, ItemExchangeData> datalist = new Dictionary< int, ItemExchangeData>();

    public ItemExchangeManager()
    {
    }

    public void Initilize()
    {
        // Clearing also drops event entries, so they exist only until Apply adds them again from
        // the server data.
        datalist.Clear();
        //tblapply
        foreach ( var pair  in ItemExchangeTBL.GetData())
        {
            ItemExchangeData data = new ItemExchangeData();
            data.Apply( ItemExchangeData.Type.tbl, pair.Value.nUID
                                        , 0
                                        , 0
                                        , pair.Value.nExchangeItemUID
                                        , pair.Value.nExchangeMaxCount
                                        , pair.Value.nPrice
                                        , pair.Value.nMaterialItemUID
                                        , pair.Value.nMaterialItemValue);
            datalist.Add( pair.Value.nUID, data );
        }
    }

    public List<ItemExchangeData> Get(ITEM_FILTER_TYPE filter )
    {
        List<ItemExchangeData> list = new List<ItemExchangeData>();
        foreach( var pair in datalist )
        {
            // Flag test: an entry passes when every bit of its itemfilter is also set in filter. A
            // filter combining Package and Item therefore returns both kinds.
            if( (filter & pair.Value.itemfilter ) == pair.Value.itemfilter)
            {
                list.Add( pair.Value );
            }
        }
        return list;
    }

    // Exchagnen은 가지고 있었기 때문에 다시만들어지지 않고, 
    // 가지고 있던 Exchange와 업데이트해줄때, 해당 객체를 찾는거로 체인지.
    // data가 있을 수도있기 때문에, tbl에 넣어져있다면 exchangeevent가 exception이 터지지 않도록 container에 넣어져 있는지 체크
    public void Apply( Net.ExchangeInfo exchanginfo )
    {
        // Rebuilding first resets each table entry's count to 0. The server counts below are then
        // added to a fresh base instead of piling up across calls.
        Initilize();
        for( int i=0 ;i< exchanginfo.Itemlist.Count; i++)
        {
            ItemExchangeData data = Get(exchanginfo.Itemlist[ i ].nExchangeUID );
            if( data == null ) continue;
            data.RefreshCurrentCount( exchanginfo.Itemlist[ i ].nCount );

        }
        for( int i = 0; i < exchanginfo.eventItemlist.Count;i++ )
        {
            Net.ExchangeEventItemInfo item = exchanginfo.eventItemlist[ i ];
            // An event whose nSeq already exists, as a table UID or an earlier event in this list,
            // is skipped so Add cannot throw on a duplicate key. The first entry wins.
            if( datalist.ContainsKey( item.nSeq ) ) continue;
            ItemExchangeData data = new ItemExchangeData();
            data.Apply( ItemExchangeData.Type.Evnet, item.nSeq, item.nCount, item.nRemainSecond, item.nRewardItem, item.nMaxCount, item.nCost,item.nMatItemUID,item.nMatItemCount );
            datalist.Add( item.nSeq, data );
        }
    }

    public void Refresh( Net.ExchangeResultInfo exchanginfo )
    {
        ItemExchangeData data = Get( exchanginfo.nExchangeUID );
        if( data == null )
            return;
        data.RefreshCurrentCount( exchanginfo.nExchangeCount);
        
        // Every entry is rechecked because the exchange just made may have used up materials that
        // other exchanges need.
        foreach( var pair in datalist)
        {
            if( pair.Value != null)
            {
                pair.Value.Refresh();
            }
        }
    }

    public ItemExchangeData Get(int uid)
    {
        ItemExchangeData data = null;
        // Returns null for an unknown UID, and the callers above skip such UIDs.
        datalist.TryGetValue( uid,out data );

        return data;
    }
}
