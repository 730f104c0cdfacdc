/*
 * One selectable cell, shared by the emblem icon, background colour and background skin lists.
 * Each Apply overload stores the row's uID and fills the texture or the sprite from its data. An
 * overload returns false only for null data. A click passes the stored uID to onClickAction, which
 * the owning list assigns.
 */
using UnityEngine;
using System;

public class ClubCreateBoxEmblemListItemUI : UIBase
{
	[SerializeField]
	UIToggle    toggle_Object;
	[SerializeField]
	UITexture   texture_Item;
	[SerializeField]
	UISprite    sprite_Item;
	[SerializeField]
	UISprite    sprite_Select;

	public Action<int> onClickAction;

	public int uID { get; private set; }

	public bool Apply(EmblemDesignData data)
	{
		if (data == null)
			return false;
		uID = data.uID;

		if (texture_Item != null)
		{
			UIUtil.SetTexture(texture_Item, Club.Utility.GetEmblemIcon(data.rescName));
		}

		return true;
	}

	public bool Apply(EmblemBackDesignData data)
	{
		if (data == null)
			return false;
		uID = data.uID;

		if (sprite_Item != null)
		{
			UIUtil.SetSprite(sprite_Item, data.rescName);
		}

		return true;			
	}

	/// <summary>
	/// Colour rows tint both the item sprite and the select-mark sprite, so the selection frame
	/// takes the row's colour.
	/// </summary>
	public bool Apply(EmblemBackColorData data)
	{
		if (data == null)
			return false;
		uID = data.uID;

		if (sprite_Item != null)
		{
			UIUtil.SetColor(sprite_Item, data.color);
		}
		if (sprite_Select != null)
		{
			UIUtil.SetColor(sprite_Select, data.color);
		}

		return true;
	}

	public bool Apply(EmblemBackSkinData data)
	{
		if (data == null)
			return false;
		uID = data.uID;
		
		if (texture_Item != null)
		{
			UIUtil.SetTexture(texture_Item, Club.Utility.GetEmblemBGSKin(data.rescName));
		}
		
		return true;
	}
	
	public void SetValue(bool bValue)
	{
		if (sprite_Select != null)
			UIUtil.SetActive(sprite_Select, bValue);
	}

	public void SetTextureColor(bool isActive)
	{
		// Selected items use CustomColor.Color_07, and all others get a fixed dark grey tint.
		if (texture_Item != null)
			UIUtil.SetColor(texture_Item, (isActive ? CustomColor.Color_07 : new UIColor(0.2745098f, 0.2745098f, 0.2745098f)));
	}

	public void OnClickAction()
	{
		if (onClickAction != null) 
			onClickAction(uID);
	}

	public void OnClickSound()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
	}
}
