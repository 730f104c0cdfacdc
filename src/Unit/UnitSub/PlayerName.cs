/*
 * Serializable pairing of a name label with a language setting chosen in the inspector.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class PlayerName
	{
		public UnitEnum.Language enum_Language;

		public UILabel label_Name;
	}
}
