/*
 * Shows a team's batter records as a sortable table and works as a state: Enter shows the panel
 * and fires an optional callback, and Exit hides it. Apply sets the title, takes the team's batter
 * list and refreshes the sort-tag header and then the rows. The header refresh picks batting
 * average when no sort column is set and calls the base SortList. The row refresh clears old rows,
 * sorts by the chosen column's comparer, reverses the order when sortLesser is set, and numbers
 * rows from 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClubOccupyBatterInfoUI : VersusHistoryRecordGroupUI, IState
{
	/// <summary>
	/// Shows the panel before invoking onEnterEvent, so the callback sees it active.
	/// </summary>
	public void Enter()
	{
		SetActive(true);

		if (onEnterEvent != null)
		{
			onEnterEvent.Invoke();
		}
	}

	public void Execute()
	{
	}

	public void Exit()
	{
		SetActive(false);
	}

	/// <summary>
	/// Holds the same List instance as teamRecord.batterRecords. Sort and Reverse reorder the team
	/// record's own list in place, not a copy.
	/// </summary>
	public List<BatterRecord> records { get; private set; }
	public dgOnUIEvent onEnterEvent;

	// 초기화	
	public void Apply(TeamRecord teamRecord)
	{
		SetTitle(912102);

		// With no data, the header tags are still built and records becomes an empty list, so no
		// rows from the previous Apply remain.
		if (teamRecord == null || teamRecord.batterRecords == null)
		{
			records = new List<BatterRecord>();
			RefreshRecordTitle();
			return;
		}

		// Takes the list reference as is, and an empty list simply produces no rows.
		records = teamRecord.batterRecords;

		RefreshRecordTitle();
		RefreshRecordList();
	}

	protected override void RefreshRecordTitle()
	{
		// Each call binds a header slot index (0 to 7) to a record column and its label, so the
		// header offers these eight columns.
		SetSortTag(0, UnitEnum.PlayerRecord.B_AVG, Manage.Utility.GetString(900115));				
		SetSortTag(1, UnitEnum.PlayerRecord.B_HIT, Manage.Utility.GetString(900114));				
		SetSortTag(2, UnitEnum.PlayerRecord.B_Homerun, Manage.Utility.GetString(900106));			
		SetSortTag(3, UnitEnum.PlayerRecord.B_RBI, Manage.Utility.GetString(900107));				
		SetSortTag(4, UnitEnum.PlayerRecord.B_Runs, Manage.Utility.GetString(900108));				
		SetSortTag(5, UnitEnum.PlayerRecord.B_StealSuccess, Manage.Utility.GetString(900112));		
		SetSortTag(6, UnitEnum.PlayerRecord.B_SLG, Manage.Utility.GetString(900117));				
		SetSortTag(7, UnitEnum.PlayerRecord.B_OBP, Manage.Utility.GetString(900116));

		// None means no column has been chosen yet. Only that case is replaced with batting
		// average and sortLesser false, so a column the user picked survives later Apply calls.
		if (sortType == UnitEnum.PlayerRecord.None)
		{
			sortType = UnitEnum.PlayerRecord.B_AVG;
			sortLesser = false;
		}

		SortList(sortType, sortLesser);
	}

	// List 갱신
	protected override void RefreshRecordList()
	{
		// Old rows are cleared even when there is nothing to show, so a null list leaves an empty
		// table.
		ClearRecords();

		if (records == null)
		{
			return;
		}

		// Sorting happens first and Reverse second, so the direction of each BatterRecord comparer
		// decides the order shown when sortLesser is false.
		SortRecordList();

		// 역순		
		if (sortLesser == true)
		{
			records.Reverse();
		}

		// 데이터 셋팅
		int index = 0;
		foreach (BatterRecord record in records)
		{
			// The pre-increment numbers rows from 1. For example, three records become rows 1, 2
			// and 3 in their sorted order.
			ApplyRecord(++index, record);
		}


		// Called once after all rows are applied, not per row.
		RefreshUI();
	}

	// Comparer		
	void SortRecordList()
	{
		// A sortType not listed here, such as None, leaves the current order untouched, although
		// the reverse step after it can still apply.
		switch (sortType)
		{
		case UnitEnum.PlayerRecord.B_Game:
			records.Sort(BatterRecord.CompareByGame);
			break;
		case UnitEnum.PlayerRecord.B_Bat:
			records.Sort(BatterRecord.CompareByBat);
			break;
		case UnitEnum.PlayerRecord.B_SacrificeHit:
			records.Sort(BatterRecord.CompareBySacrificeHit);
			break;
		case UnitEnum.PlayerRecord.B_Hit1:
			records.Sort(BatterRecord.CompareByHit1);
			break;
		case UnitEnum.PlayerRecord.B_Hit2:
			records.Sort(BatterRecord.CompareByHit2);
			break;
		case UnitEnum.PlayerRecord.B_Hit3:
			records.Sort(BatterRecord.CompareByHit3);
			break;
		case UnitEnum.PlayerRecord.B_Homerun:
			records.Sort(BatterRecord.CompareByHomerun);
			break;
		case UnitEnum.PlayerRecord.B_RBI:
			records.Sort(BatterRecord.CompareByRBI);
			break;
		case UnitEnum.PlayerRecord.B_Runs:
			records.Sort(BatterRecord.CompareByRuns);
			break;
		case UnitEnum.PlayerRecord.B_StrikeOut:
			records.Sort(BatterRecord.CompareByStrikeOut);
			break;
		case UnitEnum.PlayerRecord.B_Balls:
			records.Sort(BatterRecord.CompareByBalls);
			break;
		case UnitEnum.PlayerRecord.B_BallD:
			records.Sort(BatterRecord.CompareByBallD);
			break;
		case UnitEnum.PlayerRecord.B_StealTry:
			records.Sort(BatterRecord.CompareByStealTry);
			break;
		case UnitEnum.PlayerRecord.B_StealSuccess:
			records.Sort(BatterRecord.CompareByStealSuccess);
			break;
		case UnitEnum.PlayerRecord.B_AB:
			records.Sort(BatterRecord.CompareByAB);
			break;
		case UnitEnum.PlayerRecord.B_HIT:
			records.Sort(BatterRecord.CompareByHIT);
			break;
		case UnitEnum.PlayerRecord.B_AVG:
			records.Sort(BatterRecord.CompareByAVG);
			break;
		case UnitEnum.PlayerRecord.B_OBP:
			records.Sort(BatterRecord.CompareByOBP);
			break;
		case UnitEnum.PlayerRecord.B_SLG:
			records.Sort(BatterRecord.CompareBySLG);
			break;
		case UnitEnum.PlayerRecord.B_OPS:
			records.Sort(BatterRecord.CompareByOPS);
			break;
		}
	}

	public void OnClickSoundChoice()
	{
	}
}
