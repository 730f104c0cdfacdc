/*
 * Defines the actions that earn turn battle active points and loads a list pairing each action
 * type with its point value, kept in file order. GetDataList exposes the whole live list.
 * GetTypeString maps each type to a display label through fixed string IDs.
 */
using System.Collections.Generic;
using UnityEngine;

public class TurnVersusActivePoint
{
	/// <summary>
	/// Numbering starts at 1, so a table value of 1 maps to HIT, 2 to HIT2, and so on up to 8 for
	/// Inn.
	/// </summary>
	public enum TYPE
	{
		HIT = 1,
		HIT2,
		HIT3,
		Homerun,
		RBI,
		Steal,
		BB,
		Inn,
	};

	public int ActivePoint;
	/// <summary>
	/// Defaults to HIT and is overwritten by LoadData.
	/// </summary>
	public TurnVersusActivePoint.TYPE type = TurnVersusActivePoint.TYPE.HIT;
}





/// <summary>
/// 턴배틀 액티브 포인트 TBL
/// </summary>
public class TurnVersusActivePointTBL : Singleton<TurnVersusActivePointTBL>, ITable
{
	List<TurnVersusActivePoint> Datalist = new List<TurnVersusActivePoint>();

	#region● Table functions...
	public bool Initialize()
	{
		return LoadData( "TBL", "TurnVersusActivePointTBL" );
	}

	public void Destroy()
	{		
		Datalist.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader Reader = new TableReader();
		if(!Reader.Open(path, file, false)) {
			return false;
		}

		string[] strArray;
		while(Reader.ReadLine(out strArray)) 
		{
			TurnVersusActivePoint Data = new TurnVersusActivePoint();

			int iBase = 0;
			// The cast does not check range, so a value outside 1–8 gives an unnamed TYPE that
			// GetTypeString turns into an empty string.
			Data.type = (TurnVersusActivePoint.TYPE)int.Parse(strArray[iBase++]);
			Data.ActivePoint = int.Parse(strArray[iBase++]);

			Datalist.Add(Data);
		}

		Reader.Close();
		return true;
	}

	public static List<TurnVersusActivePoint> GetDataList()
	{		
		return Inst.Datalist;		
	}

	public static string GetTypeString(TurnVersusActivePoint.TYPE type)
	{
		switch(type)
		{
		case TurnVersusActivePoint.TYPE.HIT:
			return Manage.Utility.GetString(900114);            //출루
		case TurnVersusActivePoint.TYPE.HIT2:
			return Manage.Utility.GetString(900104);           //2루타
		case TurnVersusActivePoint.TYPE.HIT3:
			return Manage.Utility.GetString(900105);           //3루타
		case TurnVersusActivePoint.TYPE.Homerun:
			return Manage.Utility.GetString(900106);	       //홈런
		case TurnVersusActivePoint.TYPE.RBI:
			return Manage.Utility.GetString(900107);           //타점
		case TurnVersusActivePoint.TYPE.Steal:
			return Manage.Utility.GetString(900112);           //도루
		case TurnVersusActivePoint.TYPE.BB:
			return Manage.Utility.GetString(900134);           //볼넷
		case TurnVersusActivePoint.TYPE.Inn:
			return Manage.Utility.GetString(915060);              //n회
		}

		// Reached only for values that match no named member.
		return string.Empty;
	}

	#endregion
}
