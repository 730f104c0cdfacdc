/*
 * Serializable inspector references for the monthly icon, number label and effect object, plus a
 * size setting.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class PlayerMonthly
	{
		public UnitEnum.Size enum_MonthlySize;

		public UISprite sprite_MonthlyIcon;

		public UILabel label_MonthlyNo;

		public GameObject go_MonthlyEffect;
	}
}
