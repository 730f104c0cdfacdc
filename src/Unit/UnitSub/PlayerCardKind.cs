/*
 * Serializable inspector references for the sprites that mark a card kind, alongside the kind
 * value.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class PlayerCardKind
	{
		public UnitEnum.CardKind enum_CardKind;

		public UISprite sprite_KindDeco;

		public UISprite sprite_ThemeEmblem;

		public UISprite sprite_KindBar;
	}
}
