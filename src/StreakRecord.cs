/*
 * Tracks a player's streaks, one Value per Type, each holding the current run length and the best
 * run seen. Callers advance a streak with Value.Renew and end it with Value.Break. Because Value
 * is a struct, these calls must act on the array element (record[i]) or be written back with
 * SetRecord, since GetRecord and the indexer return copies. CopyTo and Clone carry values over
 * either whole or cut down to the current run.
 */
using System;
using System.Collections.Generic;

public class StreakRecord : IRecord
{
	#region [ Constructor ]

	public StreakRecord(int _uID, int _pID, int _tID, int _enchant = 1)
	{
		uID = _uID;
		subID = _pID;
		teamID = _tID;

		enchant = (byte)_enchant;

		// Struct slots start at ongoing 0 and maximum 0 without explicit setup.
		record = new Value[(int)Type.RecordMax];
	}

	#endregion

	#region [ Field ]

	public int uID { get; private set; }

	public int subID { get; private set; }

	public int teamID { get; private set; }
	
	// 강화상태
	public byte enchant { get; private set; } 

	#endregion

	#region [ IRecord ]

	public int uniqueID { get { return uID; } }

	public int playerUID { get { return subID; } }

	public RecordType recordType { get { return RecordType.Streak; } }

	public Value[] record { get; private set; }

	public void Reset()
	{
		for (int i = 0; i < this.record.Length; ++i)
		{
			this.record[i] = new Value(0);
		}
	}

	public void SetRecord(Type type, Value value)
	{
        LOG("[S.RECORD] P.{0} : {1} ({2}) > ({3})", this.playerUID, type, GetRecord(type).ToString(), value.ToString());
        this.record[(int)type] = value;
	}

	public Value GetRecord(Type type)
	{
        return this.record[(int)type];
    }

	public Value this[int index]
	{
		get
		{
			if (0 <= index && index < (int)Type.RecordMax)
			{
				return this.record[index];
			}
			return new Value(0);
		}
		set
		{
			if (0 <= index && index < (int)Type.RecordMax)
			{
				this.record[index] = value;
			}
		}
	}

	public void CopyTo(StreakRecord objRecord, bool isLastValue = false)
	{
		objRecord.uID = this.uID;
		objRecord.subID = this.subID;
		objRecord.teamID = this.teamID;

		objRecord.enchant = this.enchant;

		for (int i = 0; i < (int)Type.RecordMax; ++i)
		{
			// With isLastValue only the current run survives, and it becomes the maximum too:
			// ongoing 3, maximum 7 is copied as 3 and 3.
			objRecord.record[i] = (isLastValue == true) ? new Value((int)this.record[i].ongoing)
                                                        : this.record[i];
		}
	}

	public StreakRecord Clone(bool isLastValue = false)
	{
		StreakRecord objRecord = new StreakRecord(this.uniqueID, this.playerUID, this.teamID, this.enchant);
		this.CopyTo(objRecord, isLastValue);
		return objRecord;
	}

	#endregion

	#region [ Development ]

	protected void LOG(string format, params object[] args)
	{
	}
    #endregion

    #region [ Type enum ]

    public struct Value
	{
		public ushort ongoing;
		public ushort maximum;

		public Value(int ongoing, int maximum)
		{
			this.ongoing = (ushort)ongoing;
			this.maximum = (ushort)maximum;
		}

		/// <summary>
		/// Sets both fields, so a fresh value counts the given number as its best run so far.
		/// </summary>
		public Value(int value) : this(value, value) { }

		/// <summary>
		/// Any positive value adds exactly one to the run, not value itself, and the maximum
		/// follows once the run passes it. For value &lt;= 0 it returns false and changes nothing.
		/// </summary>
		public bool Renew(int value = 1)
		{
            if (value <= 0)
            {
                return false;
            }

            this.ongoing++;
			if (this.maximum < this.ongoing)
			{
				this.maximum = this.ongoing;
			}
			return true;
		}

		/// <summary>
		/// Returns true only if a run was in progress; maximum is kept.
		/// </summary>
		public bool Break()
		{
			if (0 < this.ongoing)
			{
				this.ongoing = 0;
				return true;
			}
			return false;
		}

		public string ToString()
		{
			return string.Format("{0}, Max({1})", this.ongoing, this.maximum);
		}

		/// <summary>
		/// Both comparers sort ascending, smaller counts first.
		/// </summary>
		public static int CompareByOngoing(Value left, Value right)
		{
			return (left.ongoing > right.ongoing) ? 1 : (left.ongoing < right.ongoing) ? -1 : 0;
		}

		public static int CompareByMaxinum(Value left, Value right)
		{
			return (left.maximum > right.maximum) ? 1 : (left.maximum < right.maximum) ? -1 : 0;
		}
	}

	public enum Type : int
	{
        Game_Hit,
        Game_Homerun,
        Game_RBI,
        Game_Runs,
        Game_Steal,
        Bat_Hit,
        Bat_Homerun,
        Game_QS,
        Bat_Strikeout,
        Bat_Out,

		RecordMax,
		MAX = RecordMax,
	}

	#endregion
}
