/*
 * Shows a scrolling table of per-player match records with a shared header row, one row per batter
 * or pitcher. MatchPlayerRecordListUI sets the ten header labels for its recordType, empties its
 * pool-backed grid, and then creates one MatchPlayerRecordListItemUI per record with a 1-based
 * slot number. Each row picks the stat type of its ten record slots and then pushes the record
 * into them. Init must run before the list Apply overloads, since they use the pool Init may
 * create. Rows only fill when recordType matches the kind of record passed in.
 */
using UnityEngine;
using System.Collections.Generic;

//--------------------------------------------------------------------------------
// 경기 관련 기록 : 타자/투수 기록 공용
public class MatchPlayerRecordListItemUI : PlayerRecordListItemUI
{
	//--------------------------------------------------------------------------------
	// 경기 관련 기록 : 타자/투수 기록 공용, Data 연동
	public void Apply(IRecord record, bool isPitcher, int slotNo, bool isUserTeamMark = false)
	{
		// isPitcher picks the cast; a record of the other kind casts to null and leaves the row
		// untouched.
		if (isPitcher)
		{
			PitcherRecord tempRecord = record as PitcherRecord;

			if (null != tempRecord)
			{
				// With order 7 the row object is renamed "P[000.007]"; the fixed 000 sits in the
				// position that holds the lineup in batter names.
				name = string.Format("P[000.{0}]", tempRecord.order.ToString("000"));
				SetPlayerInfo(tempRecord.playerUID, tempRecord.order, 1, tempRecord.position, tempRecord.enchant);
				// Slot types are set before uiRecord.Apply, so the record is written into the ten
				// slots just chosen.
				SetPitcherData();
				SetPitcherTitle(tempRecord);

				SetBG(slotNo, isUserTeamMark);

				// 기록 내부 업데이트
				if (null != uiRecord)
					uiRecord.Apply(tempRecord);
			}
		}
		else
		{
			BatterRecord tempRecord = record as BatterRecord;
			if (null != tempRecord)
			{
				// Lineup 3 and order 2 give the name "B[003.02]".
				name = string.Format("B[{0}.{1}]", tempRecord.lineup.ToString("000"), tempRecord.order.ToString("00"));
				// Batters pass lineup + 1 and their order in the two places where pitchers pass
				// their order and a fixed 1.
				SetPlayerInfo(tempRecord.playerUID, tempRecord.lineup + 1, tempRecord.order, tempRecord.position, tempRecord.enchant);
				SetBatterData();

				SetBG(slotNo, isUserTeamMark);

				// 기록 내부 업데이트
				if (null != uiRecord)
					uiRecord.Apply(tempRecord);
			}
		}
	}

	//--------------------------------------------------------------------------------
	// 경기 기록 : 투수 승/패/홀드/세이브
	private void SetPitcherTitle(PitcherRecord record)
	{
		int textIdx = 910970;
		// The checks run in sequence and each later match overwrites the earlier one, so Save
		// beats Hold, Hold beats Lose and Lose beats Win. With no count above zero, the first text
		// id stays.
		if (0 < record.GetRecord(PitcherRecord.Type.Win))
			textIdx = 910971;
		if (0 < record.GetRecord(PitcherRecord.Type.Lose))
			textIdx = 910972;
		if (0 < record.GetRecord(PitcherRecord.Type.Hold))
			textIdx = 910973;
		if (0 < record.GetRecord(PitcherRecord.Type.Save))
			textIdx = 910974;

		UIUtil.SetLabel(label_Idx, textIdx);
	}

	//--------------------------------------------------------------------------------
	// 경기 기록 : 투수 기록 타입 설정
	private void SetPitcherData()
	{
		// Fixes which pitcher stat each of the ten slots shows. uiRecord must be assigned, since
		// it is used here without the null check Apply makes.
		uiRecord.SetType(0, UnitEnum.PlayerRecord.P_ERA);
		uiRecord.SetType(1, UnitEnum.PlayerRecord.P_Inning);
		uiRecord.SetType(2, UnitEnum.PlayerRecord.P_PRuns);
		uiRecord.SetType(3, UnitEnum.PlayerRecord.P_PHit);
		uiRecord.SetType(4, UnitEnum.PlayerRecord.P_PHomerun);
		uiRecord.SetType(5, UnitEnum.PlayerRecord.P_PStrikeOut);
		uiRecord.SetType(6, UnitEnum.PlayerRecord.P_Balls);
		uiRecord.SetType(7, UnitEnum.PlayerRecord.P_BallD);
		uiRecord.SetType(8, UnitEnum.PlayerRecord.P_OBA);
		uiRecord.SetType(9, UnitEnum.PlayerRecord.P_WHIP);
	}

	//--------------------------------------------------------------------------------
	// 경기 기록 : 타자 기록 타입 설정
	private void SetBatterData()
	{
		// The same ten slots, filled with batter stat types instead.
		uiRecord.SetType(0, UnitEnum.PlayerRecord.B_AVG);
		uiRecord.SetType(1, UnitEnum.PlayerRecord.B_AB);
		uiRecord.SetType(2, UnitEnum.PlayerRecord.B_HIT);
		uiRecord.SetType(3, UnitEnum.PlayerRecord.B_Homerun);
		uiRecord.SetType(4, UnitEnum.PlayerRecord.B_RBI);
		uiRecord.SetType(5, UnitEnum.PlayerRecord.B_Runs);
		uiRecord.SetType(6, UnitEnum.PlayerRecord.B_Balls);
		uiRecord.SetType(7, UnitEnum.PlayerRecord.B_StealSuccess);
		uiRecord.SetType(8, UnitEnum.PlayerRecord.B_SLG);
		uiRecord.SetType(9, UnitEnum.PlayerRecord.B_OBP);
	}
}

//--------------------------------------------------------------------------------
// 경기 관련 기록 : 타자/투수 기록 공용
public class MatchPlayerRecordListUI : UIBase
{
	//--------------------------------------------------------------------------------
	// Field
	#region Enum
	public enum Type
	{
		Pitcher,
		Batter,
	}
	#endregion
	#region UI Setting 1
	/// <summary>
	/// Set in the inspector; it selects both the header texts and how rows cast the records they
	/// receive.
	/// </summary>
	[SerializeField]
	Type recordType;

	[SerializeField]
	UIScrollView sv;
	[SerializeField]
	UIGrid grid;
	[SerializeField]
	GameObjectPool goPool;
	#endregion
	#region UI Setting 2
	[SerializeField]
	UILabel label_No;
	[SerializeField]
	UILabel label_Name;
	[SerializeField]
	UILabel label_Enchant;
	[SerializeField]
	UILabel label_Potision;
	/// <summary>
	/// Must hold at least ten labels, since SetRecordTitle indexes 0 through 9.
	/// </summary>
	[SerializeField]
	UILabel[] label_Records;
	#endregion
	//--------------------------------------------------------------------------------
	// Method
	#region UI Setting 1
	//--------------------------------------------------------------------------------
	public override void Init()
	{
		base.Init();

		// The pool is built from the row prefab resource only when none was assigned in the
		// inspector.
		if (null == goPool)
		{
			goPool = GameObjectPool.MakeComponent(
				gameObject,
				UIManager.LoadOBJ(new UIResc("Match/MatchPlayerRecordListItem")), 10, 10);
		}
	}

	//--------------------------------------------------------------------------------
	public override void Clear()
	{
		base.Clear();
	}

	//--------------------------------------------------------------------------------
	public void Apply()
	{
		// Refreshes only the headers and leaves the existing rows as they are.
		SetRecordTitle();
	}

	//--------------------------------------------------------------------------------
	public void Apply(List<BatterRecord> records)
	{
		SetRecordTitle();
		// Old rows are removed through the pool before new ones are added, so repeated calls do
		// not stack rows.
		ClearPool();

		int slotNo = 0;
		foreach (var iter in records)
		{
			// The pre-increment makes slot numbers start at 1.
			SetPlayerRecord(iter, ++slotNo);
			// The grid re-lays out after every row, and sv.ResetPosition then returns the scroll
			// view to its start once all rows exist.
			grid.Reposition();
		};

		sv.ResetPosition();
	}

	//--------------------------------------------------------------------------------
	public void Apply(List<PitcherRecord> records)
	{
		SetRecordTitle();
		ClearPool();

		int slotNo = 0;
		foreach (var iter in records)
		{
			SetPlayerRecord(iter, ++slotNo);
			grid.Reposition();
		};

		sv.ResetPosition();
	}

	//--------------------------------------------------------------------------------
	void SetRecordTitle()
	{
		UIUtil.SetLabel(label_Name, 900251);
		UIUtil.SetLabel(label_Enchant, 900252);
		UIUtil.SetLabel(label_Potision, 900253);

		// Only the row-number header and the ten record headers differ by type; the name, enchant
		// and position headers are shared.
		switch (recordType)
		{
			case Type.Pitcher:
				UIUtil.SetLabel(label_No, 900250);
				UIUtil.SetLabel(label_Records[0], 900135);
				UIUtil.SetLabel(label_Records[1], 900133);
				UIUtil.SetLabel(label_Records[2], 900128);
				UIUtil.SetLabel(label_Records[3], 900126);
				UIUtil.SetLabel(label_Records[4], 900127);
				UIUtil.SetLabel(label_Records[5], 900129);
				UIUtil.SetLabel(label_Records[6], 900110);
				UIUtil.SetLabel(label_Records[7], 900111);
				UIUtil.SetLabel(label_Records[8], 900136);
				UIUtil.SetLabel(label_Records[9], 900137);
				break;
			case Type.Batter:
				UIUtil.SetLabel(label_No, 900254);
				UIUtil.SetLabel(label_Records[0], 900115);
				UIUtil.SetLabel(label_Records[1], 900113);
				UIUtil.SetLabel(label_Records[2], 900114);
				UIUtil.SetLabel(label_Records[3], 900106);
				UIUtil.SetLabel(label_Records[4], 900107);
				UIUtil.SetLabel(label_Records[5], 900108);
				UIUtil.SetLabel(label_Records[6], 900110);
				UIUtil.SetLabel(label_Records[7], 900112);
				UIUtil.SetLabel(label_Records[8], 900117);
				UIUtil.SetLabel(label_Records[9], 900116);
				break;
		}
	}
	#endregion
	#region UI Setting 2
	//--------------------------------------------------------------------------------
	void SetPlayerRecord(IRecord record, int slotNo)
	{
		// A null object or a missing row component skips the record silently, so the list can end
		// up shorter than the input.
		GameObject go = goPool.AddChild(grid.gameObject);
		if (null != go)
		{
			MatchPlayerRecordListItemUI listItemUI = go.GetComponent<MatchPlayerRecordListItemUI>();
			if (null != listItemUI)
			{
				listItemUI.Apply(record, recordType == Type.Pitcher, slotNo);
			}
		}
	}

	//--------------------------------------------------------------------------------
	void ClearPool()
	{
		// The grid is re-laid out only when Remove reports true.
		if (goPool.Remove(grid.gameObject)) 
			grid.Reposition();
	}
	#endregion
}
