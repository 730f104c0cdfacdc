using System.Collections.Generic;	


/// <summary>
/// 튜토리얼 완료 보상 데이터.
/// </summary>
public class TutorialCompleteData
{
	public int Count;
	public int RewardItem;
	public int RewardItemValue;
}

/// <summary>
/// 튜토리얼 완료 보상 TBL.
/// </summary>
public class TutorialCompleteRewardTBL : Singleton<TutorialCompleteRewardTBL>, ITable
{
	#region● Member Variables
	List<TutorialCompleteData> list		= new List<TutorialCompleteData>();	// 튜토리얼 완료보상 
	#endregion

	 /// <summary>
	 /// Values match the table's type codes 1 to 4.
	 /// </summary>
	 public enum TYPE
	{
		InGame		  = 1,			// 실제게임		=> 테이블 값	1
		Roaster		   = 2,			// 로스터			=> 테이블 값	2
		Enchant		= 3,			// 인챈트			=> 테이블 값	3
		Trade		   = 4,			// 트레이드			=> 테이블 값	4
	};

	#region● ToString
	/// <summary>
	/// 테이블 정보반환.
	/// </summary>
	public new string ToString()
	{
		return(string.Format("TutorialCompleteRewardTBL({0})", list.Count));
	}
	#endregion

	#region● Table Functions

	public bool Initialize()
	{
		return LoadData("TBL", "TutorialCompleteRewardTBL");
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
			TutorialCompleteData Data = new TutorialCompleteData ();
			int nBase = 0;
			
			Data.Count = int.Parse (strArray [nBase++]);
			Data.RewardItem = int.Parse (strArray [nBase++]);
			Data.RewardItemValue = int.Parse (strArray [nBase++]);
			// Skips a fourth column that is not stored.
			nBase++;
			// 최종결과 리스트에 추가
			list.Add(Data);
		}

		Reader.Close();
		return true;
	}

	#endregion

	#region● 클래스 GET 함수		
	/// <summary>
	/// Returns the live list in file order.
	/// </summary>
	public static List<TutorialCompleteData> GetData() {
		return (Inst.list);		
	}
	#endregion
}
