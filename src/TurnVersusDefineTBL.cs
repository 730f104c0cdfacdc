using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 턴배틀 설정 TBL.
/// </summary>
public class TurnVersusDefineTBL : Singleton<TurnVersusDefineTBL>, ITable
{
	/// <summary>
	/// Values are column positions in the define table. Order must match the file.
	/// </summary>
	public enum Type
	{
		ExtentionInningCount,	// => 연장 이닝의 카운트 수
		ActivePoint_start,	   // => 액티브 포인트 초기수치
		Max_MyTurn,              // => 나의 턴에 참여할 수 있는 게임의 갯수.
		Max_History_Num,	       // => 히스토리 보관 가능 갯수.
		Max_History_Day, 	// => 히스토리 보관 가능 날짜.
		Delete_Game_Day,     // 만료 기간이 지난 턴이 동작하지 않고 몇일 거친 게임을 삭제.
		Start_Match_Inning,       // => 내상대 중에 몇회까지 진행된 상대방과 매칭될 경우 풀에 담지 않는가.	
		MatchingPool_User_ActivePoint,		 // => 매칭 풀에 등록될 액티브 포인트 기준.
		Push_Activation_Time,		 // => 푸시 발동 조건 시간.
	};


	Dictionary<int, int> dicData = new Dictionary<int, int>();

	#region● Table functions...
	public bool Initialize()
	{
		return LoadData("TBL", "TurnVersusDefineTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader Reader = new TableReader();
		if(false == Reader.Open(path, file, false)) {
			return false;
		}
		string[] strArray;
		int nIndex = 0;
		while(Reader.ReadLine(out strArray)) 
		{
			int nBase = 0;
			// Each column is stored under its column index, so the key matches the Type enum
			// value.
			for (nIndex = 0; nIndex < strArray.Length; ++nIndex ) {
				int nValue = int.Parse(strArray[nBase++]);
				dicData.Add(nIndex, nValue);
			}
		}

		Reader.Close();
		return true;
	}

	public static int GetData(TurnVersusDefineTBL.Type uID)
	{
		int nValue = 0;
		// A missing key returns 0, with no error logged.
		Inst.dicData.TryGetValue((int)uID, out nValue);

		return nValue;
	}
	#endregion
}
