/*
 * Passes a rank record to every configured title holder; a null or empty array does nothing.
 */
using System;
using UnityEngine;

namespace Unit
{
	[Serializable]
	public class TitleHolderUI : UIBase
	{
		[SerializeField]
		private TitleHolderUnitUI[] titleHolders;

		/// <summary>
		/// The new modifier hides UIBase.Apply, so a call made through a UIBase reference does not
		/// reach this method.
		/// </summary>
		public new void Apply(PlayerRecRank rank)
		{
			if (this.titleHolders != null && 0 < this.titleHolders.Length)
			{
				for (int i = 0; i < this.titleHolders.Length; i++)
				{
					this.titleHolders[i].Apply(rank);
				}
			}
		}
	}
}
