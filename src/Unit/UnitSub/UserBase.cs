/*
 * Serializable inspector references for a user's name, nation sprite and user-team marker.
 */
using System;
using UnityEngine;

namespace Unit.UnitSub
{
	[System.Serializable]
	public class UserBase
	{
		public UILabel label_UserName;

		public UISprite sprite_Nation;

		public GameObject object_IsUserTeam;
	}
}
