/*
 * Serializable inspector references for a live overall label and its icon.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class PlayerLiveOverall
	{
		public UILabel label_Overall;

		public UISprite sprite_liveIcon;
	}
}
