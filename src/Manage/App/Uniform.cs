/*
 * Lists the uniform buff items the user holds and orders them for display. GatherUniformItems
 * fills a list owned by the caller with the non-expired items of the UniformBuff category. It then
 * sorts the list with ItemSort, which ranks each item by equip slot, then expiry time, then stack
 * size. GetEquipItemState maps the same slot and expiry fields to an equip state.
 */
using System;
using System.Collections.Generic;

using Manage;

namespace Manage.App
{
    internal static class Uniform
    {
        /// <summary>
        /// Wraps an item with a precomputed slot rank: All is 1, A is 2 and B is 3. Any other slot
        /// gets 4 when the item has an expiry time and 5 when it does not.
        /// </summary>
        private struct ItemSort
        {
            private ItemData data;
            public  int order;

            public ItemSort( ItemData data )
            {
                this.data = data;

                order = 0;
                switch ( ( UniformBuffData.SlotType )data.nEquipSlot )
                {
                    case UniformBuffData.SlotType.All:
                        order = 1;
                        break;
                    case UniformBuffData.SlotType.A:
                        order = 2;
                        break;
                    case UniformBuffData.SlotType.B:
                        order = 3;
                        break;
                    default:
                        order = ( data.nExpireTime != 0 ) ? 4 : 5;
                        break;
                }
            }

            public int expireTime { get { return data.nExpireTime; } }
            public int stackCount { get { return data.nStackCount; } }

            #region IComparable
            public static int Compare( ItemData left , ItemData right )
            {
                return CompareEx( new ItemSort( left ) , new ItemSort( right ) );
            }
            /// <summary>
            /// Orders by lower rank first, then smaller expireTime, then larger stackCount. Two
            /// unequipped timed items with expiry 100 and 50 put the 50 one first, and with equal
            /// expiry a stack of 3 comes ahead of a stack of 1.
            /// </summary>
            public static int CompareEx( ItemSort left , ItemSort right )
            {
                if ( left.order > right.order )
                    return 1;
                else if ( left.order < right.order )
                    return -1;
                else
                {
                    if ( left.expireTime > right.expireTime )
                        return 1;
                    else if ( left.expireTime < right.expireTime )
                        return -1;
                    else
                    {
                        if ( left.stackCount < right.stackCount )
                            return 1;
                        if ( left.stackCount > right.stackCount )
                            return -1;
                        else
                            return 0;
                    }
                }
            }
            #endregion
        }

        public static ItemData.EquipItemState GetEquipItemState( ItemData data )
        {
            // Any non-zero slot counts as equipped; unequipped items split on whether an expiry
            // time is set.
            if ( data.nEquipSlot != 0 ) return ItemData.EquipItemState.Equip;        // 장착
            else return ( data.nExpireTime == 0 ) ? ItemData.EquipItemState.Use : ItemData.EquipItemState.Need;
        }

        //! 만료되지 않은 Uniform을 장착 슬롯 순으로 정렬한 목록을 갱신한다.
        public static bool GatherUniformItems( ref List<ItemData> lstItems )
        {
            // A null list is created here, which is why the parameter is passed by ref. An
            // existing list is reused and emptied.
            if ( null == lstItems )
                lstItems = new List<ItemData>( 8 );

            lstItems.Clear();

            List<ItemData> items;
            if ( Singleton<ItemManager>.Inst.GatherItemByEffCategory(
                ( int )ITEM_EFFECT_CATEGORY.UniformBuff ,
                out items ) )
            {
                foreach ( var item in items )
                {
                    // Expired items are dropped before sorting, so they never reach the caller's
                    // list.
                    if ( item.isExpire ) continue;
                    lstItems.Add( item );
                }
            }

            // Sorting is skipped for zero or one item.
            if ( 1 < lstItems.Count )
            {
                lstItems.Sort( ItemSort.Compare );
            }

            return ( 0 < lstItems.Count ) ? true : false;
        }
    }
}
