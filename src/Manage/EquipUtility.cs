namespace Manage
{
	public static partial class Utility
	{
		/// <summary>
		/// 장비 아이템(ITEM_EFFECT_CATEGORY.PlayerEquip)의 장비 정의. 아이템의 효과값이 EquipListTBL 의 uniqueID.
		/// 장비 아이템이 아니거나 정의가 없으면 false.
		/// </summary>
		public static bool GetEquipData(int itemID, out PlayerEquipData equipData)
		{
			equipData = null;

			ItemTBLData itemData = (0 < itemID) ? ItemTBL.GetData(itemID) : null;
			if (itemData == null || itemData.itemEffectCategory != (int)ITEM_EFFECT_CATEGORY.PlayerEquip)
				return false;

			equipData = EquipListTBL.GetData(itemData.itemEffectValue);
			return equipData != null;
		}
	}
}
