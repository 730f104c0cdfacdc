using System.Collections.Generic;

namespace Net
{
    /// <summary>
    /// 선수 장비 장착/해제 결과: 대상 선수, 새로 낀 장비 (슬롯별), 벗은 장비 (종류, 아이템 ID),
    /// 장착에 쓰인 아이템 (없으면 null).
    /// </summary>
    public class PlayerEquipResultInfo
    {
        public PlayerEquipResultInfo(PlayerBase player)
        {
            this.player = player;
        }

        public PlayerBase player { get; private set; }
        public Dictionary<byte, EquipBase> equipped = new Dictionary<byte, EquipBase>();
        public List<KeyValuePair<int, int>> unequipped = new List<KeyValuePair<int, int>>();
        public UseItemInfo useItem;

        public void OnEquip(byte slot, EquipBase equip)
        {
            equipped[slot] = equip;
        }

        public void UnEquip(int equipType, int itemID)
        {
            unequipped.Add(new KeyValuePair<int, int>(equipType, itemID));
        }
    }
}
