/*
 * Loads turn battle active point grade rows, each with a point range, icons, gold, and two item
 * and amount rewards, into a list kept in file order. Lookup by grade number or by point value
 * scans the list linearly, and neither logs on a miss. GetDataByPoint falls back to the last row
 * when no range holds the point, and returns null only when the list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class TurnVersusActivePointGrade
{
	public int Grade;
	public int GradeName;
	public int GradeMin;
	public int GradeMax;
	public string MainGradeIcon;
	public string SubGradeIcon;
	public int RewardGold;
	/// <summary>
	/// Both arrays have two entries, and LoadData reads one item and amount pair per entry, so
	/// resizing them changes how many columns a row must have.
	/// </summary>
	public int[] RewardItem = new int[2];
	public int[] RewardItemValue = new int[2];
}
/// <summary>
/// 턴배틀 액티브 포인트 등급  TBL
/// </summary>
public class TurnVersusActivePointGradeTBL : Singleton<TurnVersusActivePointGradeTBL>, ITable
{
	List<TurnVersusActivePointGrade> dicData = new List<TurnVersusActivePointGrade> ();

	#region● Table functions...
	public bool Initialize ()
	{
		return LoadData ("TBL", "TurnVersusActivePointGradeTBL");
	}

	public void Destroy ()
	{
		dicData.Clear ();
	}

	private bool LoadData (string path, string file)
	{
		TableReader Reader = new TableReader ();
		if (!Reader.Open (path, file, false)) {
			return false;
		}
		
		string[] strArray;
		while (Reader.ReadLine (out strArray)) {
			TurnVersusActivePointGrade Data = new TurnVersusActivePointGrade ();
			
			int iBase = 0;
			Data.Grade = int.Parse (strArray [iBase++]);
			Data.GradeName = int.Parse (strArray [iBase++]);
			Data.GradeMin = int.Parse (strArray [iBase++]);
			Data.GradeMax = int.Parse (strArray [iBase++]);
			Data.MainGradeIcon = strArray [iBase++];
			Data.SubGradeIcon = strArray [iBase++];
			Data.RewardGold = int.Parse (strArray [iBase++]);
			
			// Columns alternate item then amount: item 1, amount 1, item 2, amount 2.
			for (int index = 0; index < Data.RewardItem.Length; index++) {
				Data.RewardItem [index] = int.Parse (strArray [iBase++]);
				Data.RewardItemValue [index] = int.Parse (strArray [iBase++]);
			}
			
			dicData.Add (Data);
		}
		
		Reader.Close ();
		return true;
	}
	
	public static List<TurnVersusActivePointGrade> GetDataList ()
	{
		return Inst.dicData;
	}

	/// <summary>
	/// Returns the first row whose Grade equals the argument, or null if none does.
	/// </summary>
	public static TurnVersusActivePointGrade GetData (int uID)
	{
		for( int i = 0; i < Inst.dicData.Count; i++ ) {
			if( Inst.dicData[i].Grade == uID ) {
				return Inst.dicData[i];
			}
		}
		
		return null;
	}

	public static TurnVersusActivePointGrade GetDataByPoint (int point)
	{
		TurnVersusActivePointGrade data = null;

		for( int i = 0; i < Inst.dicData.Count; i++ ) {
			// data is set before the range check, so a miss leaves the last row: with rows 0–99
			// and 100–199, point 150 gives the second row, and point 500 also gives it.
			data = Inst.dicData[i];
			if (Inst.dicData [i].GradeMin <= point && Inst.dicData [i].GradeMax >= point) {
				break;
			}
		}
		
		return data;
	}
	#endregion
}
