/*
 * Shows one emoticon's icon in a grid cell and reports that emoticon's ID through onClickItem when
 * clicked. GameEmoticonUI fills the cell with Apply and wires the callback.
 */
using System;
using UnityEngine;

public class GameEmoticonItem : UIBase
{
	#region VARIABLE
	[SerializeField]	UITexture texture_Icon		= null;

	public Action<int>	onClickItem;
	#endregion VARIABLE

	#region PROPERTY
	int emoticonID
	{
		get; set;
	}
	#endregion PROPERTY

	#region FUNC
	// data 저장
	public void Apply(EmoticonData data)
	{
		// A null entry hides the cell instead of leaving a stale icon visible.
		if (data == null) {
			SetActive(false);
			return;
		}

		SetActive(true);
		emoticonID = data.ID;

		UIUtil.SetTexture(texture_Icon, GameUISetting.GetEmoticonTexture(data.spriteName), false);
	}
	#endregion FUNC

	#region PROTOCOL
	public void OnClickEvent()
	{
		if (onClickItem != null) {
			onClickItem (emoticonID);
		}
	}

	public void OnClickSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}
	#endregion PROTOCOL
}
