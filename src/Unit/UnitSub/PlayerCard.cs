/*
 * Serializable inspector references for a player card's picture and stat widgets, plus a picture
 * size setting.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class PlayerCard
	{
		public UnitEnum.Size enum_PictureSize;

		public UITexture texture_Picture;

		public UILabel label_Overall;

		public UISprite sprite_Condition;

		public UILabel label_Hands;

		public UILabel label_Level;

		public UISprite sprite_SpecialMotion;
	}
}
