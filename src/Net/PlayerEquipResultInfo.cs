/*
 * Holds the result of equipping or unequipping gear on a player card. The constructor copies the
 * card's equipment first, so prevEquipment keeps the slots as they were before OnEquip or UnEquip
 * changes them. Both methods edit the live card's slots and then rebuild its set list. Because of
 * this, the object must be built before any change is applied.
 */
namespace Net
{
    /// <summary>
    /// 선수 카드의 장비 장착/해제 결과 : 카드의 장비 칸을 바꾸고, 바뀌기 전의 장비를 남긴다.
    /// 장착에 쓴 아이템이 있으면 useItem.
    /// </summary>
    public class PlayerEquipResultInfo
    {
        public PlayerBase player { get; private set; }
        public PlayerBase.sEquipment prevEquipment { get; private set; }
        public UseItemInfo useItem;

        public PlayerEquipResultInfo(PlayerBase player)
        {
            this.player = player;
            // Clone gives an equipment object separate from the card, so later slot edits leave
            // this copy as it was; with no player there is nothing to copy.
            prevEquipment = (player != null) ? player.equipment.Clone() : null;
        }

        public void OnEquip(int slot, EquipBase equip)
        {
            if (player == null || equip == null)
                return;
            EquipUnit unit = player.equipment.GetEquipment(slot);
            if (unit == null)
                return;
            // A null player or equip, or a slot outside 0..5, has returned above and changes
            // nothing.
            unit.Set(equip.itemID, equip.equipData);
            player.equipment.RefreshSet();
        }

        public void UnEquip(int equipType, int itemID)
        {
            if (player == null)
                return;
            for (int i = 0; i < player.equipment.count; ++i)
            {
                EquipUnit unit = player.equipment.GetEquipment(i);
                // Only the first slot that matches both equip type and item ID is reset; the break
                // stops the loop there.
                if (unit.isEquip && unit.equipData.equipType == equipType && unit.itemID == itemID)
                {
                    unit.Reset();
                    break;
                }
            }
            // This runs even when no slot matched, so the set list is rebuilt either way.
            player.equipment.RefreshSet();
        }
    }
}
