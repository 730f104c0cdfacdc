using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every data table of the app. Tables are registered once at start (AppTables) and all loaded by
/// Initialize; isValid tells whether every one of them loaded.
/// </summary>
public class TableManager : Singleton<TableManager>
{
	List<ITable> lstTable = new List<ITable>();

	public bool isValid { get; private set; }

	public void Register(ITable table)
	{
		if (table == null || lstTable.Contains(table)) return;
		lstTable.Add(table);
	}

	public bool Initialize()
	{
		isValid = true;
		foreach (ITable table in lstTable)
		{
			// 다시 읽을 때 이전 데이터 정리
			table.Destroy();
			if (!table.Initialize())
			{
				Debug.LogErrorFormat("[TBL] Table load failed! : {0}", table);
				isValid = false;
				continue;
			}
			Debug.LogFormat("[TBL] Table load complete! : {0}", table);
		}
		return isValid;
	}

	public void Destroy()
	{
		foreach (ITable table in lstTable)
			table.Destroy();
		lstTable.Clear();
		isValid = false;
	}
}
