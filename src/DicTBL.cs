using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A table whose rows go to dicData by a key that ReadRow takes from them.
/// </summary>
public abstract class DicTBL<TBL, KEY, DATA> : LineTBL<TBL>
	where TBL : DicTBL<TBL, KEY, DATA>, new()
{
	protected Dictionary<KEY, DATA> dicData = new Dictionary<KEY, DATA>();

	public override int length { get { return dicData.Count; } }

	public override void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// The row of the key, default (null) when there is none; isLog : 없으면 로그를 남긴다
	/// </summary>
	static protected DATA Find(KEY key, bool isLog = false)
	{
		TBL tbl = Singleton<TBL>.Inst;
		DATA data;
		if (!tbl.dicData.TryGetValue(key, out data) && isLog)
			Debug.LogErrorFormat("NOT Found Data :: {0} ({1})", tbl.fileName, key);
		return data;
	}
}
