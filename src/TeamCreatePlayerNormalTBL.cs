/*
 * Loads designated-player rows, keyed by position and slot, into a list when Initialize runs, and
 * serves them through static accessors on the singleton instance. Each row's player UID columns
 * are packed: only positive UIDs are copied to the front of playerUIDs and counted in playerCount.
 * GetData searches the list linearly and, when no row matches, logs an error and returns null.
 * Initialize must run before any lookup returns data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 팀 작성 - 선수 노멀(지명선수)
/// </summary>
public class TeamCreatePlayerNormalTBL : Singleton<TeamCreatePlayerNormalTBL>, ITable
{
	//------------------------------------------------------------------------//
	// [ Member Variables ]
	//------------------------------------------------------------------------//
	private List<TeamCreatePlayerNormalData> lstData = null;
	

	//------------------------------------------------------------------------//
	// [ 생성자 / 소멸자 ]
	//------------------------------------------------------------------------//
	/// <summary>
	/// Constructor
	/// </summary>
	public TeamCreatePlayerNormalTBL()
	{
		// The list is created here, so GetDataList and lookups return an empty result rather than
		// null before Initialize.
		lstData = new List<TeamCreatePlayerNormalData>();
	}

	/// <summary>
	/// 정보 반환.
	/// </summary>
	public new string ToString()
	{
		// Declared with new rather than override, so this text appears only when called through
		// this type, as in GetData's error log.
		return (string.Format("TeamCreatePlayerNormalTBL({0})", lstData.Count));
	}


	//------------------------------------------------------------------------//
	// [ Table Functions ]
	//------------------------------------------------------------------------//
	public bool Initialize()
	{
		return LoadData("TBL", "TeamCreatePlayerNormalTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader Reader = new TableReader();
		// A failed open returns false and adds no rows.
		if (!Reader.Open(path, file, false)) {
			return false;
		}

		string[] strArray;
		while (Reader.ReadLine(out strArray))
		{
			TeamCreatePlayerNormalData Data = new TeamCreatePlayerNormalData();

			int nID = 0;
			// Column order is position, slot, then one column per playerUIDs entry, so each row
			// needs at least 2 + playerUIDs.Length fields or indexing throws.
			Data.position = (PlayerPosition)int.Parse(strArray[nID++]);
			Data.slotIndex = int.Parse(strArray[nID++]);
			for(int i = 0; i < Data.playerUIDs.Length; i++) {
				int nUID = int.Parse(strArray[nID++]);
				// Non-positive UIDs are skipped, so columns 0, 105, 0, 207 fill
				// playerUIDs[playerCount] with 105 and then 207, raising playerCount by 2.
				if(0 < nUID) {
					Data.playerUIDs[Data.playerCount] = nUID;
					Data.playerCount++;
				}
			}

			lstData.Add(Data);
		}

		Reader.Close();
		return true;
	}

	//------------------------------------------------------------------------//
	// [ member functions ]
	//------------------------------------------------------------------------//
	/// <summary>
	/// 해당하는 선수 데이터를 검색.
	/// </summary>
	private bool TryGetData(PlayerPosition position, int slotIndex, out TeamCreatePlayerNormalData data)
	{
		if (0 < lstData.Count)
		{
			for (int i = 0; i < lstData.Count; ++i)
			{
				// The first match wins, so a later row with the same position and slot is never
				// returned.
				if (lstData[i].position == position && lstData[i].slotIndex == slotIndex) {
					data = lstData[i];
					return true;
				}
			}
		}

		data = null;
		return false;
	}

	//------------------------------------------------------------------------//
	// [ static functions ]
	//------------------------------------------------------------------------//
	public static List<TeamCreatePlayerNormalData> GetDataList()
	{
		// This is the live list, so changes a caller makes alter the table itself.
		return Inst.lstData;
	}

	/// <summary>
	/// 해당하는 포지션, 슬롯의 선수 데이터를 반환.
	/// </summary>
	/// <param name="position"> 포지션 </param>
	/// <param name="slotIndex"> 슬롯 번호 </param>
	public static TeamCreatePlayerNormalData GetData(PlayerPosition position, int slotIndex)
	{
		TeamCreatePlayerNormalData data = null;
		if (!Inst.TryGetData(position, slotIndex, out data))
		{
			Debug.LogErrorFormat("[TBL] {0} : player({1},{2}) is not exists!", Inst.ToString(), position, slotIndex);
		}

		return data;
	}

}
