/*
 * Serializable inspector references for the enchant label and its sprites, plus a size setting.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class PlayerEnchant
	{
		public UnitEnum.Size enum_EnchantSize;

		public UILabel label_Enchant;

		public UISprite sprite_EnchantBG;

		public UISprite sprite_EnchantBorder;

		public UISprite sprite_Training;
	}
}
