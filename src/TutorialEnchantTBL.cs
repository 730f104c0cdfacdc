/*
 * Loads tutorial enchant rows, each a player ID, a material and a point value read from the first
 * three columns, into a list in file order. GetData returns the whole live list with no keyed
 * lookup, so callers choose entries themselves.
 */
using System.Collections.Generic;	


/// <summary>
/// 튜토리얼 인챈트 데이터.
/// </summary>
public class TutorialEnchantData
{
	public int PlayerID;
	public int EnchantMaterial;
	public int EnchantPoint;
}

/// <summary>
/// 튜토리얼 인챈트 TBL.
/// </summary>
public class TutorialEnchantTBL : Singleton<TutorialEnchantTBL>, ITable
{
	#region● Member Variables
	/// <summary>
	/// Created at field initialization, so GetData returns an empty list, not null, before
	/// Initialize.
	/// </summary>
	List<TutorialEnchantData> list		= new List<TutorialEnchantData>();	// 튜토리얼 인챈트 정보 
	#endregion

	#region● ToString
	/// <summary>
	/// 테이블 정보반환.
	/// </summary>
	public new string ToString()
	{
		return(string.Format("TutorialEnchantTBL({0})", list.Count));
	}
	#endregion

	#region● Table Functions

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialEnchantTBL");
	}

	public void Destroy()
	{
		list.Clear ();
	}

	private bool LoadData(string path, string file)
	{
		TableReader Reader = new TableReader();
		if(false == Reader.Open(path, file, false)) {
			return false;
		}

		string[] strArray;
		while (Reader.ReadLine (out strArray)) 
		{
			TutorialEnchantData Data = new TutorialEnchantData ();
			int nBase = 0;
			
			// Columns past the third are not read.
			Data.PlayerID = int.Parse (strArray [nBase++]);
			Data.EnchantMaterial = int.Parse (strArray [nBase++]);
			Data.EnchantPoint = int.Parse (strArray [nBase++]);

			// 최종결과 리스트에 추가
			list.Add (Data);
		}

		Reader.Close();
		return true;
	}

	#endregion

	#region● 클래스 GET 함수		
	public static List<TutorialEnchantData> GetData() {
		return (Inst.list);		
	}
	#endregion
}
