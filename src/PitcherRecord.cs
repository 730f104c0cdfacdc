/*
 * Holds one pitcher's tallies as an int array indexed by the Type enum, along with identity, team,
 * enchant level, position and lineup order. Counters are written through SetRecord, AddRecord or
 * the bounds-checked indexer, and Add merges another record slot by slot, so totals can be built
 * up from per-game records. Derived rates (innings, BSD, ERA, OBA, WHIP) are not stored:
 * RecordCalc computes them from the raw counters on each read. The static Compare methods fit
 * Comparison delegates for sorting lists; most put larger counts first and break ties by more
 * outs.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class PitcherRecord : IRecord
{
	#region [ Constructor ]

	/// <summary>
	/// The second id is stored as subID and exposed as playerUID. Enchant, position and order start
	/// at 0, so a new record counts as not playing until SetGamePlay gives it a positive order.
	/// </summary>
	public PitcherRecord(int _uID, int _pID, int _tID)
	{
		uID = _uID;
		subID = _pID;
		teamID = _tID;

		enchant = 0;
		position = 0;
		order = 0;

		// One slot per Type member before RecordMax (18 slots, Game through PError), all starting
		// at 0.
		record = new int[(int)Type.RecordMax];
	}

	#endregion

	#region [ Field ]

	public int uID { get; private set; }

	public int subID { get; private set; }

	public int teamID { get; private set; }

	#endregion

	#region [ IRecord ]

	public int uniqueID { get { return uID; } }

	public int playerUID { get { return subID; } }

	public RecordType recordType { get { return RecordType.Pitcher; } }

	/// <summary>
	/// The getter hands out the live array, so writes through it change this record directly with
	/// no value check.
	/// </summary>
	public int[] record { get; private set; }

	// 강화상태
	public byte enchant { get; private set; }

	// 포지션 (유닛타입)
	public byte position { get; private set; }

	// 게임순번 (1~9:타순, 10:선발)
	public byte order { get; private set; }

	// 게임참여(출전) 여부
	public bool isGamePlay { get { return (0 < order) ? true : false; } }

	/// <summary>
	/// Zeroes the counters only; identity, enchant, position and order are kept.
	/// </summary>
	public void Reset()
	{
		for (int i = 0; i < this.record.Length; ++i)
		{
			this.record[i] = 0;
		}
	}

	/// <summary>
	/// Overwrites a slot. Negative values are ignored and leave the old count, while 0 is accepted
	/// and clears it.
	/// </summary>
	public void SetRecord(Type type, int value)
	{
		if (0 <= value)
		{
			this.record[(int)type] = value;
		}
	}

	/// <summary>
	/// Increments by value (default 1). Zero or negative amounts leave the count unchanged, though
	/// the log call still runs. Example: with Outs at 12, AddRecord(Type.Outs, 3) gives 15.
	/// </summary>
	public void AddRecord(Type type, int value = 1)
	{
		if (0 < value)
		{
			this.record[(int)type] += value;
		}
		this.LOG("[P.RECORD] P.{0} >> {1} = {2}, add({3})", this.playerUID, type.ToString(), this.record[(int)type], value);
	}

	public int GetRecord(Type type)
	{
		return this.record[(int)type];
	}

	/// <summary>
	/// Integer access used by loops such as Add. Out-of-range reads return 0 and out-of-range
	/// writes are dropped instead of throwing.
	/// </summary>
	public int this[int index]
	{
		get
		{
			if (index >= 0 && index < (int)Type.RecordMax)
			{
				return this.record[index];
			}
			return 0;
		}
		set
		{
			if (index >= 0 && index < (int)Type.RecordMax)
			{
				this.record[index] = value;
			}
		}
	}
	#endregion

	#region [ Field : Another Status ]

	// 이닝수 (outs를 계산해서 "4 2/3")
	public string InningString
    {
        // Formatted innings come from the Outs counter alone. This and the other derived values
        // below are recomputed on every read.
        get { return RecordCalc.InningString(GetRecord(Type.Outs));}
    }

	// 이닝수 (outs를 계산해서 4.67)
	public float Inning
    {
        get { return RecordCalc.Inning(GetRecord(Type.Outs)); }
    }

	// 볼 - 사3구
	public ushort BSD
    {
        // Combines the Balls and BallD counters through RecordCalc into one ushort.
        get { return RecordCalc.BSD(GetRecord(Type.Balls), GetRecord(Type.BallD)); }
    }

    // 평균자책점
    public float ERA
	{
		// Passes Game, PRuns and Outs to RecordCalc; innings are not stored separately, so Outs
		// must be current for the rate to change.
		get { return RecordCalc.ERA(GetRecord(Type.Game), GetRecord(Type.PRuns), GetRecord(Type.Outs)); }
	}

    // 피안타율
    public float OBA
	{
        get { return RecordCalc.OBA(GetRecord(Type.PHit), GetRecord(Type.OpponentBat)); }
	}

	// 이닝당 출루허용
	public float WHIP
    {
        // Unlike ERA, this passes the float Inning value rather than raw outs, so it also depends
        // on RecordCalc.Inning.
        get { return RecordCalc.WHIP(GetRecord(Type.Game), GetRecord(Type.Balls), GetRecord(Type.PHit), this.Inning); }
	}

	#endregion

	#region [ Interface ]

	/// <summary>
	/// Both values are narrowed to byte when stored.
	/// </summary>
	public void SetBaseInfo(int _enchant, int _position)
	{
		enchant = (byte)_enchant;

		position = (byte)_position;
	}

	#endregion

    #region [ Interface GamePlay ]

    /// <summary>
    /// A positive order makes isGamePlay true; passing 0 clears it again.
    /// </summary>
    public void SetGamePlay(int _order)
	{
		// 게임참여를 설정
		order = (byte)_order;
		this.LOG("[P.RECORD] P.{0} >> GamePlay : order.{1}", this.playerUID, _order);
    }

	#endregion

	#region [ Interface Record ]

	/// <summary>
	/// Adds each slot of objRecord into this one through the indexer and AddRecord, so zero or
	/// negative slots contribute nothing; identity, order and base info are not merged. Example:
	/// Win 2 here plus Win 1 there gives Win 3.
	/// </summary>
	public void Add(PitcherRecord objRecord)
	{
		int count = (int)Type.RecordMax;
		for (int i = 0; i < count; ++i)
		{
			this.AddRecord((Type)i, objRecord[i]);
		}
	}


    /// <summary>
    /// Copies identity, enchant, position, order and each counter into objRecord's existing array
    /// element by element, so the two records do not share an array afterwards.
    /// </summary>
    public void CopyTo(PitcherRecord objRecord)
	{
        // 원본의 field 정보를 할당
        objRecord.uID = this.uID;
		objRecord.subID = this.subID;
		objRecord.teamID = this.teamID;

        // 원본의 base 정보를 할당
        objRecord.enchant = this.enchant;
		objRecord.position = this.position;

		objRecord.order = this.order;

        // 원본의 record 정보를 할당
		int count = (int)Type.RecordMax;
		for (int i = 0; i < count; ++i)
		{
			objRecord.record[i] = this.record[i];
		}
	}

    /// <summary>
    /// The constructor allocates a fresh array and CopyTo fills it, giving an independent copy.
    /// </summary>
    public PitcherRecord Clone()
	{
        PitcherRecord objRecord = new PitcherRecord(this.uniqueID, this.playerUID, this.teamID);
		this.CopyTo(objRecord);
		return objRecord;
	}
	#endregion

	#region [ Development ]

	/// <summary>
	/// Empty body, so the LOG calls in this class produce no output.
	/// </summary>
	protected void LOG(string format, params object[] args)
	{
	}
	#endregion

	#region [ Comparer ]

	/// <summary>
	/// Ascending by teamID. The stat comparers below instead return 1 when left is smaller, which
	/// sorts larger values first.
	/// </summary>
	public static int CompareByTeam(PitcherRecord left, PitcherRecord right)
	{
		return (left.teamID > right.teamID) ? 1 : (left.teamID < right.teamID) ? -1 : 0;
	}

    public static int CompareByGame(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.Game) < right.GetRecord(Type.Game)) ? 1
	         : (left.GetRecord(Type.Game) > right.GetRecord(Type.Game)) ? -1 : 0;
	}

    public static int CompareByOuts(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) ? 1
			 : (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) ? -1 : 0;
	}

    /// <summary>
    /// Orders by wins descending, then by outs descending. Example: 5 wins against 3 wins returns
    /// -1, so left sorts first; at 5 wins each, 30 outs against 27 outs also returns -1.
    /// </summary>
    public static int CompareByWin(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.Win) < right.GetRecord(Type.Win)) ? 1
	         : (left.GetRecord(Type.Win) > right.GetRecord(Type.Win)) ? -1
	         : (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) ? 1
		     : (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) ? -1 : 0;
	}

    public static int CompareByLose(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.Lose) < right.GetRecord(Type.Lose)) ? 1
		     : (left.GetRecord(Type.Lose) > right.GetRecord(Type.Lose)) ? -1 : 0;
	}

	public static int CompareByHold(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.Hold) < right.GetRecord(Type.Hold)) ? 1
	         : (left.GetRecord(Type.Hold) > right.GetRecord(Type.Hold)) ? -1
		     : (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) ? 1
		     : (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) ? -1 : 0;
	}

	public static int CompareBySave(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.Save) < right.GetRecord(Type.Save)) ? 1
	         : (left.GetRecord(Type.Save) > right.GetRecord(Type.Save)) ? -1
	         : (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) ? 1
			 : (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) ? -1 : 0;
	}

    public static int CompareByOpponentBat(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.OpponentBat) < right.GetRecord(Type.OpponentBat)) ? 1
	         : (left.GetRecord(Type.OpponentBat) > right.GetRecord(Type.OpponentBat)) ? -1 : 0;
	}

	public static int CompareBySacrificeHit(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.SacrificeHit) < right.GetRecord(Type.SacrificeHit)) ? 1
	         : (left.GetRecord(Type.SacrificeHit) > right.GetRecord(Type.SacrificeHit)) ? -1 : 0;
	}

    public static int CompareByPHit(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.PHit) < right.GetRecord(Type.PHit)) ? 1
		     : (left.GetRecord(Type.PHit) > right.GetRecord(Type.PHit)) ? -1 : 0;
	}

	public static int CompareByPHomerun(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.PHomerun) < right.GetRecord(Type.PHomerun)) ? 1
		     : (left.GetRecord(Type.PHomerun) > right.GetRecord(Type.PHomerun)) ? -1 : 0;
	}

	public static int CompareByPRuns(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.PRuns) < right.GetRecord(Type.PRuns)) ? 1
		     : (left.GetRecord(Type.PRuns) > right.GetRecord(Type.PRuns)) ? -1 : 0;
	}

	public static int CompareByPStrikeOut(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.PStrikeOut) < right.GetRecord(Type.PStrikeOut)) ? 1
	         : (left.GetRecord(Type.PStrikeOut) > right.GetRecord(Type.PStrikeOut)) ? -1
	         : (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) ? 1
			 : (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) ? -1 : 0;
	}

    public static int CompareByBalls(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.Balls) < right.GetRecord(Type.Balls)) ? 1
			 : (left.GetRecord(Type.Balls) > right.GetRecord(Type.Balls)) ? -1 : 0;
	}

    public static int CompareByBallD(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.BallD) < right.GetRecord(Type.BallD)) ? 1
		     : (left.GetRecord(Type.BallD) > right.GetRecord(Type.BallD)) ? -1 : 0;
	}

    public static int CompareByQS(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.QS) < right.GetRecord(Type.QS)) ? 1
		     : (left.GetRecord(Type.QS) > right.GetRecord(Type.QS)) ? -1
		     : (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) ? 1
		     : (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) ? -1 : 0;
	}

    public static int CompareByCG(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.CG) < right.GetRecord(Type.CG)) ? 1
	         : (left.GetRecord(Type.CG) > right.GetRecord(Type.CG)) ? -1
	         : (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) ? 1
             : (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) ? -1 : 0;
	}

    public static int CompareBySHO(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.SHO) < right.GetRecord(Type.SHO)) ? 1
             : (left.GetRecord(Type.SHO) > right.GetRecord(Type.SHO)) ? -1
		     : (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) ? 1
		     : (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) ? -1 : 0;
	}

	/// <summary>
	/// Compares the integer Outs counter rather than the float Inning, so the order matches innings
	/// pitched with no float rounding.
	/// </summary>
	public static int CompareByInning(PitcherRecord left, PitcherRecord right)
	{
		return (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) ? 1
		     : (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) ? -1 : 0;
	}

	public static int CompareByBSD(PitcherRecord left, PitcherRecord right)
	{
        return (left.BSD < right.BSD) ? 1
             : (left.BSD > right.BSD) ? -1 : 0;
	}

	/// <summary>
	/// Lower ERA sorts first here (returns 1 when left is larger), the reverse of the counting
	/// comparers; equal ERAs fall back to more outs first. The OBA and WHIP comparers below follow
	/// the same pattern.
	/// </summary>
	public static int CompareByERA(PitcherRecord left, PitcherRecord right)
	{
        return (left.ERA > right.ERA) ? 1
             : (left.ERA < right.ERA) ? -1
			 : (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) ? 1
			 : (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) ? -1 : 0;
	}

	public static int CompareByOBA(PitcherRecord left, PitcherRecord right)
	{
        return (left.OBA > right.OBA) ? 1
             : (left.OBA < right.OBA) ? -1
			 : (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) ? 1
			 : (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) ? -1 : 0;
	}

	public static int CompareByWHIP(PitcherRecord left, PitcherRecord right)
	{
        return (left.WHIP > right.WHIP) ? 1
             : (left.WHIP < right.WHIP) ? -1
			 : (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs)) ? 1
			 : (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs)) ? -1 : 0;
	}

	/// <summary>
	/// Ascending by order, so order 1 comes before 10, and records with order 0 (not playing) sort
	/// ahead of all of them.
	/// </summary>
	public static int CompareByPotision(PitcherRecord left, PitcherRecord right)
    {
        // 타순
        if(left.order > right.order)
        {
            return 1;
        }
        else if(left.order < right.order)
        {
            return -1;
        }

		return 0;
	}

	#endregion

	#region [ Type enum ]

	/// <summary>
	/// Member values double as indexes into record, so inserting or reordering members shifts every
	/// slot and changes what stored arrays and the indexer mean.
	/// </summary>
	public enum Type : int
	{
        Game,			// 출장
		Outs,			// 투구
		Win,			// 승리
		Lose,			// 패배
		Save,			// 세이브
		OpponentBat,	// 상대타자
		SacrificeHit,	// 희생타
		PHit,			// 피안타
		PHomerun,		// 피홈런
		PRuns,			// 자책
		PStrikeOut,		// 탈삼진
		Balls,			// 볼넷
		BallD,			// 사구
		QS,				// 퀄리티스타트
		CG,				// 완투
		SHO,			// 완봉
		Hold,			// 홀드 - 세이브가 아님.!!!
		PError,			// 수비실책(현재 Unused)

		/// <summary>
		/// RecordMax is the slot count used to size record and bound every loop over it; MAX is an
		/// alias with the same value.
		/// </summary>
		RecordMax,
		MAX = RecordMax,
	}

	#endregion
}
