/*
 * Shows one price option of a goods item as a toggleable slot. Setup puts the slot in a blank,
 * unselected state and records its index. Apply later fills the amount text, bonus and price from
 * a GoodsData and one of its GoodsSlotData. The amount label's colour follows selection through
 * Apply and OnChangeValue, and clicks report the slot index through onClickSlot.
 */
using UnityEngine;

public class Element_PriceSlot : MonoBehaviour
{
	[SerializeField] private UIToggle toggle;
	[SerializeField] private UISprite sprite_BG;
	[SerializeField] private UILabel label_ItemCnt;

	/* Price */
	[SerializeField] private GoodsPriceUI priceUI;

	/* Spec */
	[SerializeField] private GameObject bonusGroup;
	[SerializeField] private UISprite sprite_Bonus;
	[SerializeField] private UILabel label_Bonus;

	/// <summary>
	/// GoodsPriceListUI assigns this before Setup, and OnClickSlot invokes it with slotIdx.
	/// </summary>
	public dgOnUIEventArg1				onClickSlot;
	public int							slotIdx			{ get; private set; }
	public int							itemCount		{ get; private set; }

	public void Setup(int slotIdx)
	{
		UIUtil.SetActive(label_ItemCnt, false);

		UIUtil.SetColor(		sprite_BG,		CustomColor.Color_09);
		UIUtil.SetToggle(		toggle,			false,				null);

		UIUtil.SetColor(		sprite_Bonus,	CustomColor.Color_10);
		UIUtil.SetActive(			label_Bonus,	false);

		this.slotIdx = slotIdx;
		
		priceUI.Apply(null, null);
	}

	/// <summary>
	/// Day-limit goods show the count followed directly by string 936355, with no space; other
	/// goods show "x" before the count, e.g. "x3".
	/// </summary>
	void SetAmountText(GoodsSlotData slotData, bool isDayLimit)
	{
		UIUtil.SetActive(label_ItemCnt, true);
		if (isDayLimit)
		{
			UIUtil.SetLabel(label_ItemCnt, $"{slotData.saleCount}{Manage.Utility.GetString(936355)}", null);
		}
		else
		{
			UIUtil.SetLabel(label_ItemCnt, $"{"x"}{slotData.saleCount}", null);
		}
		return;
	}

	public void Apply(GoodsData goods, GoodsSlotData slotData, bool isDayLimit, bool isSelect = false)
	{
		UIUtil.SetColor(		sprite_BG,		CustomColor.Color_07);
		UIUtil.SetToggle(		toggle,			true,				null);

		ItemTBLData itemTBL = ItemTBL.GetData(goods.itemUID);
		// SetGoodsType runs afterwards and replaces this text whenever the item's itemProperty is
		// 1 or 2, so SetAmountText's wording stays only for other property values.
		SetAmountText(slotData, isDayLimit);
		SetGoodsType(goods.itemUID, slotData.saleCount);
		SetBonus(slotData.bonusItemUID, slotData.bonusCount);
		priceUI.Apply(goods, slotData);

		// Selected slots get Color_07 for the amount and others get Color_10; OnChangeValue
		// applies the same rule when the toggle changes later.
		UIColor amountColor = (isSelect) ? CustomColor.Color_07 : CustomColor.Color_10;
		UIUtil.SetColor(label_ItemCnt, amountColor);

		if(null != toggle)
		{
			toggle.Set(isSelect, true);
		}
	}

	void SetGoodsType(int goodsUID, int itemCount)
	{
		ItemTBLData itemTBL = ItemTBL.GetData(goodsUID);

		if (itemTBL.itemProperty == 1)
		{
			switch (itemTBL.effectCategory)
			{
				case ITEM_EFFECT_CATEGORY.GameMoney:
				case ITEM_EFFECT_CATEGORY.Cash:
				case ITEM_EFFECT_CATEGORY.Mileage:	UIUtil.SetLabel(label_ItemCnt, "x1", null);		break;
				case ITEM_EFFECT_CATEGORY.PlayerPack:	UIUtil.SetLabel(label_ItemCnt, $"{"x"} {itemCount}", null);		break;
				default:	UIUtil.SetLabel(label_ItemCnt, $"{"x"} {itemCount}", null);     break;
			}
		}
		else if(itemTBL.itemProperty == 2)
        {
			UIUtil.SetLabel(label_ItemCnt, $"{itemCount} {Manage.Utility.GetString(936355)}", null);
		}

		return;
	}



	void SetBonus(int bonusItemUID, int bonusItemCount)
	{
		// A bonus UID of 0 means no bonus, so the bonus label keeps the hidden state that Setup
		// gave it.
		if (bonusItemUID == 0)
		{
			/* 보너스 상품 미지급 */
			return;
		}

		ItemTBLData bonusItemTBL = ItemTBL.GetData(bonusItemUID);
		if (bonusItemTBL != null)
		{
			UIUtil.SetColor(	sprite_Bonus,	CustomColor.Color_16);
			UIUtil.SetActive(		label_Bonus,	true);
			UIUtil.SetLabel(	label_Bonus,	Manage.Utility.GetItemName(bonusItemUID, bonusItemCount, true));
		}
	}

	public void OnClickSlot()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);

		if (onClickSlot != null)
			onClickSlot(this.slotIdx);
	}

	public void OnChangeValue()
	{
		UIUtil.SetColor(label_ItemCnt, (toggle.value) ? CustomColor.Color_07 : CustomColor.Color_10);
	}
}
