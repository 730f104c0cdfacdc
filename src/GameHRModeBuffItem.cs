/*
 * Shows one buff icon in the homerun mode buff panel. Set records the buff ID, assigns the icon
 * sprite, brightens or dims the item through SetEnable, and then picks an effect texture from the
 * ID. A child EffectAniCheck, when present, calls EndEffect from its animation event. EndEffect
 * hides the active and using effects and leaves the item dimmed. SetUsing shows the using effect
 * only for the bulls-eye buff.
 */
using UnityEngine;
using Match;

public class GameHRModeBuffItem : UIBase
{
	[SerializeField] private UISprite sprite_Icon;
	[SerializeField] private UISprite sprite_BG;
	[SerializeField] private GameObject eff_Using;
	[SerializeField] private GameObject eff_Active;
	[SerializeField] private GameObject eff_Disable;

	#region NEW EFFECT
	[SerializeField] private UITexture texture_Icon;
	[SerializeField] private UITexture texture_Iconadd;
	#endregion


	private EffectAniCheck effectAniCheck;

	/// <summary>
	/// Is -1 when Set receives null data, which falls into SetTexture's default branch and hides
	/// both textures.
	/// </summary>
	public int buffID { get; private set; }
	
	public override void Init()
	{
		base.Init();
		effectAniCheck = GetComponentInChildren<EffectAniCheck>();

		if (effectAniCheck != null)
		{
			// Clearing before AddEvent means a repeated Init leaves EndEffect registered once
			// rather than stacked.
			effectAniCheck.onEvent.Clear();
			effectAniCheck.AddEvent(this, "EndEffect");
		}
	}
	public override void Clear()
	{
		base.Clear();
		if (effectAniCheck != null)
			effectAniCheck.onEvent.Clear();
	}

	public void Set(HomerunBuffItemData buffData, bool bEnable)
	{
		// The ID is stored before SetTexture runs, because SetTexture chooses its asset from
		// buffID.
		buffID = buffData != null ? buffData.buffID : -1;

		if (sprite_Icon != null && buffData != null)
			UIUtil.SetSprite(sprite_Icon, buffData.buffIcon, false);
		SetEnable(bEnable);
		SetTexture();
	}
	public void SetEnable(bool bEnable)
	{
		if (sprite_Icon != null)
			UIUtil.SetColor(sprite_Icon, bEnable ? 1f : 0.5f);
		if (sprite_BG != null)
			UIUtil.SetColor(sprite_BG, bEnable ? CustomColor.Color_07 : CustomColor.Color_04);
		if (eff_Active != null)
			UIUtil.SetActive(eff_Active, bEnable);
	}
	public void SetUsing()
	{
		if ( (eff_Active != null) && (buffID == (int)HomerunBuffType.BULLS_EYE) )
			UIUtil.SetActive(eff_Using, true);
	}
	public void EndEffect()
	{
		UIUtil.SetActive(eff_Active, false);
		UIUtil.SetActive(eff_Using, false);

		// Leaves the item in its disabled look once the animation ends, whatever state Set gave
		// it.
		SetEnable(false);
	}

	#region NEW-EFFECT
	void SetTexture()
	{
		// The {0} slot is filled with a name chosen by buffID; for example buffID 2 gives
		// "Effect/HomerunRace/Eff_C_HR_item_shield".
		string biginName = "Effect/HomerunRace/{0}";
		string smallName = null;
		switch (buffID)
		{
			case 0:
				smallName = "Eff_C_HR_item_power";
				break;
			case 1:
				smallName = "Eff_C_HR_item_combo";
				break;
			case 2:
				smallName = "Eff_C_HR_item_shield";
				break;
			case 3:
				smallName = "Eff_C_HR_item_time";
				break;
			default:
				smallName = string.Empty;
				break;
		}

		// IDs outside 0 to 3, including -1, leave smallName empty, so both textures are
		// deactivated instead of loaded.
		if (smallName != string.Empty)
		{
			biginName = string.Format(biginName, smallName);

			Texture2D	texture = AssetLoader.LoadAsset<Texture2D>(biginName);

			UIUtil.SetTexture(texture_Icon, texture, false);
			UIUtil.SetTexture(texture_Iconadd, texture, false);
		}
		else
		{
			UIUtil.SetActive(texture_Icon, false);
			UIUtil.SetActive(texture_Iconadd, false);
		}
	}
	#endregion
}
