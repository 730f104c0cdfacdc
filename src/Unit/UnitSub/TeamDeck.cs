/*
 * Serializable inspector references for a deck name label and a deck rank sprite.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class TeamDeck
	{
		public UILabel label_DeckName;

		public UISprite sprite_DeckRank;
	}
}
