/*
 * Shows one collection as a row with its title, reward, player photo and progress. Apply stores
 * the data and click callback and then draws the row, and Refresh can redraw it later from the
 * same data.
 */
using UnityEngine;

public class CollectionThemaItem : UIDragScrollView
{
	[SerializeField]
	private UILabel label_title;
	[SerializeField]
	private UILabel label_value;
	[SerializeField]
	private UILabel label_desc;
	[SerializeField]
	private UISlider slider_value;
	[SerializeField]
	private UITexture texture_player;
	[SerializeField]
	private GameObject complete;
	[SerializeField]
	private GameObject select;
	[SerializeField]
	private UISprite sprite_Bg;
	[SerializeField]
	private UISprite sprite_BgTop;
	[SerializeField]
	private UISprite sprite_BgBottom;
	[SerializeField]
	private UILabel label_maxValue;
	[SerializeField]
	private UILabel label_curValue;

	private System.Action<CollectionData> clickAction;
	private CollectionData Data;

	public void Apply(CollectionData _Data, System.Action<CollectionData> _clickAction)
	{
		clickAction = _clickAction;
		Data = _Data;
		Refresh();
	}

	/// <summary>
	/// Needs Data from Apply. It rebuilds every widget from Data on each call and also clears the
	/// selection mark, so the caller must call Select again afterwards to keep the highlight.
	/// </summary>
	public void Refresh()
	{
		UIUtil.SetLabel(label_title, Data.GetBasicInfo().Name);
		// The reward line is the item's name followed by "x" and the count, so a count of 3 gives
		// "<name> x3".
		UIUtil.SetLabel(label_desc, string.Format("{0} x{1}", Manage.Utility.GetString(Manage.Utility.GetItemData(Data.GetBasicInfo().RewardItemID).itemName), Data.GetBasicInfo().RewardItemCount));

		Card.Utility.SetPlayerPhoto(texture_player, UnitEnum.Size.Large, Data.GetBasicInfo().Image);

		int cnt;
		float percent;
		// cnt is the owned card count; percent comes back through the out parameter on a 0 to 100
		// scale, which the slider division below relies on.
		cnt = Data.HaveCardCount2Collection(out percent);
		if (label_maxValue != null)
			UIUtil.SetLabel(label_maxValue, Data.CardListCount);
		if (label_curValue != null)
			UIUtil.SetLabel(label_curValue, cnt);

		// The slider takes values from 0 to 1, so a percent of 75 becomes 0.75.
		slider_value.value = percent / 100;
		complete.SetActive(Data.State == CollectionSeriesData.State.Complete ? true : false);

		// isSpecial switches all three background sprites between the 002 and 001 sets together.
		UIUtil.SetSprite(sprite_Bg, Data.GetBasicInfo().isSpecial ? "MISSION_BOX_002" : "MISSION_BOX_001", true);
		UIUtil.SetSprite(sprite_BgTop, Data.GetBasicInfo().isSpecial ? "MISSION_BOX_002_TOP" : "MISSION_BOX_001_TOP", true);
		UIUtil.SetSprite(sprite_BgBottom, Data.GetBasicInfo().isSpecial ? "MISSION_BOX_002_BOTTOM" : "MISSION_BOX_001_BOTTOM", true);
		select.SetActive(false);
	}

	public void OnPlaySound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}

	public void OnClickItem()
	{
		clickAction(Data);
	}

	public void Select(CollectionData _Data)
	{
		// Compares CollectionData by reference.
		select.SetActive(Data == _Data ? true : false);
	}
}
