using System.Collections.Generic;
using UnityEngine;
using Match;

/// <summary>
/// Versus game result items: for each mode, innings, play type and win or loss, the items a game
/// may give, each with a weight for the draw.
/// </summary>
public class VersusGameResultItemTBL : ListTBL<VersusGameResultItemTBL, VersusGameResultItemTBL.Data>
{
	public class Data
	{
		public Versus.eModeType		modeType;
		public Versus.eInningType	inningType;
		public PlayType				playType;
		public bool					isWin;
		public ItemUnit				item;
		public int					weight;
	}

	protected override void ReadRow(string[] cols)
	{
		Data data = new Data();

		int index = 1;
		data.modeType	= (Versus.eModeType)int.Parse(cols[index++]);
		data.inningType	= (Versus.eInningType)int.Parse(cols[index++]);
		data.playType	= (PlayType)int.Parse(cols[index++]);
		data.isWin		= int.Parse(cols[index++]) != 0;
		data.item		= new ItemUnit(int.Parse(cols[index++]), int.Parse(cols[index++]));
		data.weight		= int.Parse(cols[index++]);

		lstData.Add(data);
	}

	//------------------------------------------------------------------
	/// <summary>
	/// Draws up to count items, by weight and without repeats, from the rows of the game's kind;
	/// the skipped item (already given) is left out.
	/// </summary>
	static public List<ItemUnit> GetRewardItems(Versus.eModeType modeType, Versus.eInningType inningType, PlayType playType, bool isWinGame, int count, ItemUnit skipItem)
	{
		List<Data> pool = Singleton<VersusGameResultItemTBL>.Inst.lstData.FindAll(d => d.modeType == modeType && d.inningType == inningType
			&& d.playType == playType && d.isWin == isWinGame && d.item.itemID != skipItem.itemID);

		List<ItemUnit> items = new List<ItemUnit>();
		while (items.Count < count && 0 < pool.Count)
		{
			int total = 0;
			foreach (Data d in pool) total += d.weight;

			int pick = Random.Range(0, Mathf.Max(total, 1));
			int index = 0;
			for (; index < pool.Count - 1; index++)
			{
				if (pick < pool[index].weight) break;
				pick -= pool[index].weight;
			}
			items.Add(pool[index].item);
			pool.RemoveAt(index);
		}
		return items;
	}
}
