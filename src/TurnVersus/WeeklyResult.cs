/*
 * Weekly data for the turn versus mode. WeeklyRecord is a fixed array of stat counters indexed by
 * its Type enum. WeeklyInfo holds the current week's number, counters, points and expiry timer,
 * and WeeklyResult holds a finished week's counters with its gold and item rewards.
 */
using System;
using System.Collections.Generic;
using Manage;

namespace TurnVersus
{
	public class WeeklyRecord
	{
		/// <summary>
		/// Sized by the RecordMax sentinel, so adding a Type before it grows the array.
		/// </summary>
		private int[] record = new int[(int)Type.RecordMax];

		public enum Type
		{
			Hit,
			Hit2,
			Hit3,
			Homerun,
			RBI,
			Runs,
			StrikeOut,
			BB,
			Inning,
			RecordMax,
		}

		public WeeklyRecord()
		{ }

		public int this[int index]
		{
			// Index with a cast Type, for example this[(int)Type.Homerun]. Out-of-range reads give
			// 0 and out-of-range writes are dropped.
			get { return (0 <= index && index < record.Length) ? record[index] : 0; }
			set { if (0 <= index && index < record.Length) record[index] = value; }
		}

		public void Reset()
		{
			for (int i = 0; i < record.Length; ++i)
				record[i] = 0;
		}
	}

	public class WeeklyInfo
	{
		public int				weeklyNo;
		public WeeklyRecord		weeklyRecord;
		public int				activePoint;
		public ExpireTimer		expireTime;

		public WeeklyInfo()
		{
			weeklyNo = 0;
			weeklyRecord = new WeeklyRecord();
			activePoint = 0;
		}

		public void Clear()
		{
			weeklyNo = 0;
			weeklyRecord.Reset();
			activePoint = 0;
			expireTime.Active(0);
		}

		public void SetRemainTime(int sec)
		{
			expireTime.Active(sec);
		}
	}

	public class WeeklyResult
	{
		public int					weeklyNo;
		public WeeklyRecord			weeklyRecord;
		public int					activePoint;
		public int					rewardGold;
		public List<ItemUnit>		rewardItems;

		public WeeklyResult()
		{
			weeklyNo = 0;
			weeklyRecord = new WeeklyRecord();
			activePoint = 0;
			rewardGold = 0;
			rewardItems = new List<ItemUnit>(10);
		}
	}
}
