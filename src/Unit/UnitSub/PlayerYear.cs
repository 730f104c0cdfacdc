/*
 * Serializable inspector references for a year label and its background, plus a size setting.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class PlayerYear
	{
		public UnitEnum.Size enum_YearSize;

		public UILabel label_Year;

		public UISprite sprite_YearBG;
	}
}
