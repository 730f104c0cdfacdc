/*
 * Displays a goods tag. A None tag hides the whole object; otherwise the tag text is shown and the
 * sprite is tinted by Apply_TagColor.
 */
using UnityEngine;

public class GoodsEventUI : MonoBehaviour
{
	[SerializeField] UISprite	sprite_event;
	[SerializeField] UILabel	label_event;

	public void Apply(GoodsData goods)
	{
		GoodsTagType type = goods.tagType;
		if(type == GoodsTagType.None)
		{
			UIUtil.SetActive(this, false);
			return;
		}

		UIUtil.SetActive(this, true);
		UIUtil.SetLabel(label_event, goods.tagText);
		Apply_TagColor(sprite_event, goods.tagType);
	}

	void Apply_TagColor(
		UISprite		sprite,
		GoodsTagType	type)
	{
		// Each of the five tag types maps to one CustomColor; any other value leaves the sprite
		// colour as it was.
		switch(type)
		{
		case GoodsTagType.Red:		UIUtil.SetColor(sprite_event, CustomColor.Color_14);	break;
		case GoodsTagType.Orange:	UIUtil.SetColor(sprite_event, CustomColor.Color_12);	break;
		case GoodsTagType.Yellow:	UIUtil.SetColor(sprite_event, CustomColor.Color_13);	break;
		case GoodsTagType.Green:	UIUtil.SetColor(sprite_event, CustomColor.Color_16);	break;
		case GoodsTagType.Blue:		UIUtil.SetColor(sprite_event, CustomColor.Color_19);	break;
		}
	}

	public float GetDiscount(GoodsSlotData slotData) => (1f - (slotData.salePrice / slotData.realPrice)) * 100f;
}
