/*
 * Loads the list of tutorial kinds with their reward item, reward count, title and auto-complete
 * value. GetData() hands back the stored list itself. GetData(type) scans it for the first row of
 * a kind and returns null when none matches.
 */
using System.Collections.Generic;

public class TutorialInfoData
{
	public TutorialInfoTBL.TYPE type;				// 튜토리얼 종류
	public int RewardItem;							// 보상 아이템 UID
	public int RewardItemValue;						// 보상 아이템 갯수
	public int Title;
	public int AutoComplete;						//자동 진행 여부
	
}

// 튜토리얼 - 튜토리얼 종류
public class TutorialInfoTBL : Singleton<TutorialInfoTBL>, ITable
{
	List<TutorialInfoData> list = new List<TutorialInfoData>();
		
		/// <summary>
		/// No member is 0, so a type column of 0, or any other unlisted number, still casts without
		/// error to an unnamed TYPE value.
		/// </summary>
		public enum TYPE
		{
			NONE = -1,
			InGame = 1,
			Roaster = 2,
			Enchant = 3,
			Training = 4,
		
	}
	public string ToString()
	{
		return string.Format("TutorialInfoTBL({0})", list.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialInfoTBL");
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
			TutorialInfoData data = new TutorialInfoData();
			int col = 0;
			data.type = (TutorialInfoTBL.TYPE)int.Parse(row[col++]);
			data.RewardItem = int.Parse(row[col++]);
			data.RewardItemValue = int.Parse(row[col++]);
			// The file puts AutoComplete before Title, the reverse of the field order in
			// TutorialInfoData.
			data.AutoComplete = int.Parse(row[col++]);
			data.Title = int.Parse(row[col++]);
			list.Add(data);
		}
		reader.Close();

		return true;
	}

	public static List<TutorialInfoData> GetData()
	{
		return Inst.list;
	}

	public static TutorialInfoData GetData(TutorialInfoTBL.TYPE type)
	{
		for(int i=0;i<Inst.list.Count;i++)
		{
			if(Inst.list[i].type == type)
			{
				return Inst.list[i];
			}
		}
		return null;
	}
}
