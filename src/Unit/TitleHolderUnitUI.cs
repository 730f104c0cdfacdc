/*
 * One title holder slot: it looks up the ranking for its record type, then shows, labels and
 * colors its widgets, skipping any that are unassigned.
 */
using System;
using UnityEngine;

namespace Unit
{
	[Serializable]
	public class TitleHolderUnitUI
	{
		public UnitEnum.PlayerRecord enum_Type;

		public GameObject gameObject;

		public UILabel label_Rank;

		public UISprite sprite_Rank;

		public void Apply(PlayerRecRank rank)
		{
			int ranking = rank.GetRanking(enum_Type);
			if (gameObject != null)
			{
				// A ranking of zero or below hides the slot.
				UIUtil.SetActive(gameObject, (0 >= ranking) ? false : true);
			}
			if (label_Rank != null)
			{
				UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(900414, new object[]
				{
					ranking
				}), null);
			}
			if (sprite_Rank != null)
			{
				UIUtil.SetColor(sprite_Rank, GetColorByRanking(ranking));
			}
		}

		private Color GetColorByRanking(int ranking)
		{
			Color result;
			// Ranks 1, 2 and 3 each get their own color, ranks 4 and 5 share one, and any other
			// value, including 0, gives black.
			if (ranking == 1)
			{
				result = new Color(0.8784314f, 0.6627451f, 0.3019608f);
			}
			else
			{
				if (ranking == 2)
				{
					result = new Color(0.7529412f, 0.8235294f, 0.8862745f);
				}
				else
				{
					if (ranking == 3)
					{
						result = new Color(0.59607846f, 0.42745098f, 0.29411766f);
					}
					else
					{
						if (ranking >= 4 && ranking <= 5)
						{
							result = new Color(0.6f, 0.6156863f, 0.64705884f);
						}
						else
						{
							result = new Color(0f, 0f, 0f);
						}
					}
				}
			}
			return result;
		}
	}
}
