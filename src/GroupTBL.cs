using System.Collections.Generic;

/// <summary>
/// A table whose rows go to dicData in lists by a key that ReadRow takes from them, in file order.
/// </summary>
public abstract class GroupTBL<TBL, KEY, DATA> : DicTBL<TBL, KEY, List<DATA>>
	where TBL : GroupTBL<TBL, KEY, DATA>, new()
{
	protected void AddData(KEY key, DATA data)
	{
		List<DATA> list;
		if (!dicData.TryGetValue(key, out list))
		{
			list = new List<DATA>();
			dicData.Add(key, list);
		}
		list.Add(data);
	}
}
