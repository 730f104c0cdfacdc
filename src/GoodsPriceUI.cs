/*
 * Renders the price area of a goods entry. It shows either a price group with a currency icon and
 * before/after prices, or a notice group in its place. Apply stores the goods and lets
 * Apply_Notice decide whether a notice or the FreeForce label takes over. Only otherwise does it
 * set the buy icon and fill the prices, from the charge table and store product for direct
 * purchases or from the slot data for the rest. The stored goods drives type and isFree.
 */
using UnityEngine;

public class GoodsPriceUI : MonoBehaviour
{
	[SerializeField] UISprite			sprite_BG;
	[SerializeField] GameObject		priceGroup;
	[SerializeField] UISprite			sprite_BuyIcon;
	[SerializeField] UILabel			label_BeforePrice;
	[SerializeField] UILabel			label_AfterPrice;

	[SerializeField] GameObject		noticeGroup;
	[SerializeField] UISprite			sprite_NoticeLabel;
	[SerializeField] UILabel			label_Notice;

	//===============================================================================
	public GoodsData		goods				{ get; protected set; }
	public GoodsEventType	type
	{
		get { return goods != null ? goods.eventType : GoodsEventType.None; }
	}

	public UIColor			bgColor
	{
		set { UIUtil.SetColor(this.sprite_BG, value); }
	}

	public bool				isFree
	{
		get
		{
			if (goods == null)
				return false;

			return
				goods.eventType == GoodsEventType.FreeNormal
				|| goods.eventType == GoodsEventType.FreeLuxury
				|| goods.eventType == GoodsEventType.FreeForce;
		}
	}

	//===============================================================================
	public void Apply(GoodsData goods, GoodsSlotData slotData)
	{
		this.bgColor = CustomColor.Color_08;

		// A null goods hides both groups and leaves the previously stored goods in place.
		if (goods == null)
		{
			UIUtil.SetActive(this.noticeGroup, false);
			UIUtil.SetActive(this.priceGroup, false);
			return;
		}

		this.goods = goods;

		if (Apply_Notice())
		{
			return;
		}

		SetBuyIcon(goods.buyMethod, goods.chargeID);

		// Without slot data the icon is set, but the price labels keep their earlier text.
		if (slotData == null)
		{
			return;
		}

		if(goods.buyMethod == GoodsBuyMethod.Directly)
		{
			SetPrice_Charge(slotData);
		}
		else
		{
			SetPrice(slotData);
		}
	}

	void SetBuyIcon(GoodsBuyMethod buyMethod, int chargeID)
	{
		UIUtil.SetActive(sprite_BuyIcon, true);

		// ClubGold uses a 36-pixel icon and the other currencies use 18; any buy method not listed
		// leaves the icon visible with its previous sprite.
		switch (buyMethod)
		{
			case GoodsBuyMethod.Gold:
				sprite_BuyIcon.spriteName = $"CASH_GOLD_001";
				sprite_BuyIcon.width = 18;
				sprite_BuyIcon.height = 18;
				break;
			case GoodsBuyMethod.Diamond:
				sprite_BuyIcon.spriteName = $"CASH_GOLD_002";
				sprite_BuyIcon.width = 18;
				sprite_BuyIcon.height = 18;
				break;
			case GoodsBuyMethod.Mileage:
				sprite_BuyIcon.spriteName = $"CASH_GOLD_003";
				sprite_BuyIcon.width = 18;
				sprite_BuyIcon.height = 18;
				break;
			case GoodsBuyMethod.ClubGold:
				sprite_BuyIcon.spriteName = $"CASH_GOLD_006";
				sprite_BuyIcon.width = 36;
				sprite_BuyIcon.height = 36;
				break;
			case GoodsBuyMethod.Directly:
				UIUtil.SetActive(sprite_BuyIcon, false);
				break;
		}
	}

	void SetPrice(GoodsSlotData slotData)
	{
		UIUtil.SetLabel(this.label_AfterPrice, Manage.Utility.GetMoneyText(slotData.salePrice), CustomColor.Color_05);
		// A realPrice of 0 means there is no original price, so only the sale price is shown, in
		// Color_05. Otherwise the sale price is rewritten in Color_12 and the real price appears
		// beside it.
		if (slotData.realPrice == 0)
		{
			UIUtil.SetActive(this.label_BeforePrice, false);
			return;
		}

		UIUtil.SetLabel(this.label_AfterPrice, Manage.Utility.GetMoneyText(slotData.salePrice), CustomColor.Color_12);

		UIUtil.SetActive(this.label_BeforePrice, true);
		UIUtil.SetLabel(this.label_BeforePrice, Manage.Utility.GetMoneyText(slotData.realPrice));
	}

	void SetPrice_Charge(GoodsSlotData slotData)
	{
		NewChargeData chargeData = ChargeTBL.GetData(this.goods.chargeID, AppConfig.goodsMarket);
		// If the charge row or the store product is missing, the labels keep whatever they showed
		// before.
		if (chargeData == null)
			return;

		Garlania.IAP.Product product = Singleton<GoodsManager>.Inst.ProductInfo(chargeData.itemID);
		if (product == null)
			return;

		// The before-price label is only hidden here, never shown.
		if (slotData.realPrice == 0)
		{
			UIUtil.SetActive(this.label_BeforePrice, false);
		}

		// The displayed text comes from the store product, not from slotData's prices.
		UIUtil.SetLabel(this.label_AfterPrice, product.GetUseMoney(Config.isSYVIZO), null);
	}

	bool Apply_Notice()
	{
		switch (this.type)
		{
		case GoodsEventType.FreeNormal:
		case GoodsEventType.FreeLuxury:
				// For free goods the notice appears once the timer has run out while uses remain,
				// e.g. limitCount 2 and limitNowCount 1 with zero seconds left.
				if(this.goods.expireTimer.totalSeconds <= 0)
				{
					if(this.goods.limitNowCount < this.goods.limitCount)
					{
						UIUtil.SetActive(this.noticeGroup, true);
						UIUtil.SetActive(this.priceGroup, false);
						UIUtil.SetColor(this.sprite_NoticeLabel, CustomColor.Color_16);
						UIUtil.SetLabel(this.label_Notice, Manage.Utility.GetString(936324));
						return true;
					}
				}
			break;
		case GoodsEventType.TotalCount:
		case GoodsEventType.PersonalCount:
				// Counted goods switch to the limit notice once the used count reaches the limit,
				// e.g. 5 of 5.
				if(this.goods.limitCount <= this.goods.limitNowCount)
				{
					UIUtil.SetActive(this.noticeGroup, true);
					UIUtil.SetActive(this.priceGroup, false);
					UIUtil.SetColor(this.sprite_NoticeLabel, CustomColor.Color_14);
					UIUtil.SetLabel(this.label_Notice, Manage.Utility.GetString(936328));
					return true;
				}
			break;
		case GoodsEventType.Period:
				if(this.goods.expireTimer.totalSeconds <= 0)
				{
					UIUtil.SetActive(this.noticeGroup, true);
					UIUtil.SetActive(this.priceGroup, false);
					UIUtil.SetColor(this.sprite_NoticeLabel, CustomColor.Color_14);
					UIUtil.SetLabel(this.label_Notice, Manage.Utility.GetString(936328));
					return true;
				}
			break;
		case GoodsEventType.FreeForce:
				UIUtil.SetActive(this.noticeGroup, false);
				UIUtil.SetActive(this.priceGroup, true);
				UIUtil.SetActive(this.sprite_BuyIcon, false);
				UIUtil.SetActive(this.label_BeforePrice, false);
				UIUtil.SetLabel(this.label_AfterPrice, Manage.Utility.GetString(936121));
				return true;
		}

		// Every case that did not return true ends here, restoring the price group and hiding the
		// notice.
		UIUtil.SetActive(this.noticeGroup, false);
		UIUtil.SetActive(this.priceGroup, true);
		return false;
	}
}
