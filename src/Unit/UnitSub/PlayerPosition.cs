/*
 * Serializable inspector references for the position and slot index labels, with language and
 * position type settings.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class PlayerPosition
	{
		public UnitEnum.Language enum_Language;

		public UnitEnum.PositionType enum_PosType;

		public UILabel label_Position;

		public UILabel label_SlotIndex;
	}
}
