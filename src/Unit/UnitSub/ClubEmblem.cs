/*
 * Serializable inspector references for the widgets that draw a club emblem, including a grid and
 * a crown.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class ClubEmblem
	{
		public UISprite sprite_Color;

		public UITexture texture_BG;

		public UITexture texture_Icon;

		public UIGrid grid_Wins;

		public UISprite sprite_Crown;
	}
}
