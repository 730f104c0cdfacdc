/*
 * Loads the tutorial training item list, each row an item UID and a count, and returns the stored
 * list as is.
 */
using System.Collections.Generic;
using UnityEngine;
public class TutorialTrainingItemData
{
   public int ItemUID;
   public int count;
}

public class TutorialTrainingItemTBL : Singleton<TutorialTrainingItemTBL>, ITable
{
	List<TutorialTrainingItemData> list = new List<TutorialTrainingItemData>();

	public string ToString()
	{
		return string.Format("TutorialTrainingItemTBL({0})", list.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialTrainingItemTBL");
	}

	public void Destroy()
	{
		list.Clear();
	}
	
	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (reader.Open(path, file) == false) return false;

		string[] row;		
		while (reader.ReadLine(out row))
		{
			TutorialTrainingItemData data = new TutorialTrainingItemData();
			int col = 0;

			
			data.ItemUID	= int.Parse(row[col++]);
			data.count	= int.Parse(row[col++]);
			col++;
			list.Add(data);
		}
		reader.Close();

		return true;
	}

	/// <summary>
	/// Returns the stored list itself, which is empty before Initialize or after Destroy.
	/// </summary>
	public static List<TutorialTrainingItemData> GetData()
	{
		return Inst.list;
	}
}
