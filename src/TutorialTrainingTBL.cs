/*
 * Loads tutorial training rows, each eight integer columns: a player, the DH and non-DH batting
 * order and position, an enchant material, an enchant point and a select-player value. Rows are
 * kept in file order, and GetData returns that list itself.
 */
using System.Collections.Generic;
using UnityEngine;
public class TutorialTrainingData
{
    public int PlayerID;                     // 선수 ID
    public int DHBattingOrder;              // DH 타순
    public int DHPosition;                  // DH 포지션
    public int BattingOrder;                // 타순
    public int Position;                    // 포지션
    public int EnchantMaterial;             // 강화 재료
    public int EnchantPoint;
    public int SelectPlayer;
}

public class TutorialTrainingTBL : Singleton<TutorialTrainingTBL>, ITable
{
	List<TutorialTrainingData> list = new List<TutorialTrainingData>();

	public string ToString()
	{
		return string.Format("TutorialTrainingTBL({0})", list.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialTrainingTBL");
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
			TutorialTrainingData data = new TutorialTrainingData();
			int col = 0;

			// The column order has to match the field order here. One shift in the file moves
			// every later value into the wrong field, or makes int.Parse throw on text.
			data.PlayerID					= int.Parse(row[col++]);
            data.DHBattingOrder             = int.Parse(row[col++]);
            data.DHPosition                 = int.Parse(row[col++]);
            data.BattingOrder               = int.Parse(row[col++]);
            data.Position                   = int.Parse(row[col++]);
            data.EnchantMaterial			= int.Parse(row[col++]);
            data.EnchantPoint				= int.Parse(row[col++]); 
            data.SelectPlayer				= int.Parse(row[col++]);



			list.Add(data);
		}
		reader.Close();

		return true;
	}

	/// <summary>
	/// Empty before Initialize or after Destroy, since the list is created with the table.
	/// </summary>
	public static List<TutorialTrainingData> GetData()
	{
		return Inst.list;
	}
}
