/*
 * Holds the equipment list's current sort and filter choices, starting at High and All. Outside
 * code can change them only through SetSortType and SetFilterType.
 */
using UnityEngine;
using TeamManage.Equip;

namespace TeamManage
{
    public class EquipSetInfo
    {
        public EquipSetInfo()
        {
            sortType = EquipSortType.High;
            filterType = EquipFilterType.All;
        }

        public EquipSortType sortType { get; private set; }       
        public EquipFilterType filterType { get; private set; }

        public void SetFilterType(EquipFilterType type)
        {
            filterType = type;
        }

        public void SetSortType(EquipSortType type)
        {
            sortType = type;
        }
    }
}
