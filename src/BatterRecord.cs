/*
 * Counters are written through SetRecord, AddRecord or the indexer and read through GetRecord,
 * while the derived stats hand raw counters to RecordCalc. Add sums another record into this one
 * counter by counter, CopyTo and Clone copy identity, lineup and counters, and the static
 * comparers are meant for List.Sort so batters can be ranked by any column.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Per-player batting totals held as an int array indexed by Type; AB, hits and the rates (AVG,
/// OBP, SLG, OPS) are derived on read, never stored. Bat counts plate appearances.
/// </summary>
public class BatterRecord : IRecord, Net.PlayerRecord
{
	#region [ Constructor ]

	/// <summary>
	/// Identity and team are fixed here; enchant, position and order start at zero, so a new record
	/// is not playing until SetGamePlay gives a positive order.
	/// </summary>
	public BatterRecord(int _uID, int _pID, int _tID)
	{
		uID = _uID;
		subID = _pID;
		teamID = _tID;

		enchant = 0;
		position = 0;
		order = 0;

		// One slot per Type value, all zero; Type.MAX is the length and not a slot.
		record = new int[(int)Type.MAX];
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

	public RecordType recordType { get { return RecordType.Batter; } }

	public int[] record { get; private set; }

	// 강화상태
	public byte enchant { get; private set; }

	// 포지션 (유닛타입)
	public byte position { get; private set; }

	// 게임순번 (1~9:타순)
	public byte order { get; private set; }

	// 게임참여(출전) 여부
	public bool isGamePlay { get { return (0 < order) ? true : false; } }

	public void Reset()
	{
		// Zeroes counters only; identity, enchant, position, order and lineup are left as they
		// are.
		for (int i = 0; i < this.record.Length; ++i)
		{
			this.record[i] = 0;
		}
	}

	public void SetRecord(Type type, int value)
	{
		// Negative values are ignored, so a counter can be set to zero but never below it this
		// way.
		if (0 <= value)
		{
			this.record[(int)type] = value;
		}
	}

	public void AddRecord(Type type, int value = 1)
	{
		// Only positive amounts are added; zero or negative amounts are dropped, so AddRecord
		// never lowers a counter.
		if (0 < value)
		{
			this.record[(int)type] += value;
		}
	}

	public int GetRecord(Type type)
	{
		// No range check here, so only defined Type values below MAX may be passed.
		return this.record[(int)type];
	}

	public int this[int index]
	{
		get
		{
			// Out-of-range reads return 0 and out-of-range writes are ignored; unlike SetRecord,
			// the setter accepts negative values.
			if (index >= 0 && index < (int)Type.MAX)
			{
				return this.record[index];
			}
			return 0;
		}
		set
		{
			if (index >= 0 && index < (int)Type.MAX)
			{
				this.record[index] = value;
			}
		}
	}
	#endregion

	#region [ Field : Another Status ]

	// 타수 (타석 - 희생타 - 볼넷 - 사구)
	public int AB
	{
		// Recomputed on every read from four counters by RecordCalc.AB.
		get { return RecordCalc.AB(GetRecord(Type.Bat), GetRecord(Type.SacrificeHit), GetRecord(Type.Balls), GetRecord(Type.BallD)); }
	}

	// 안타 (1, 2, 3루타 + 홈런)
	public int HIT
	{
		get { return RecordCalc.HIT(GetRecord(Type.Hit1), GetRecord(Type.Hit2), GetRecord(Type.Hit3), GetRecord(Type.Homerun)); }
	}

	// 볼 - 사구
	public ushort BSD
	{
		get { return RecordCalc.BSD(GetRecord(Type.Balls), GetRecord(Type.BallD)); }
	}

	// 타율
	public float AVG
	{
		// AVG, OBP and SLG call HIT and AB again on each read, so each rate is recomputed from the
		// counters every time.
		get { return RecordCalc.AVG(HIT, AB); }
	}

	// 출루율
	public float OBP
	{
		get { return RecordCalc.OBP(HIT, AB, GetRecord(Type.Balls), GetRecord(Type.BallD), GetRecord(Type.SacrificeHit)); }
	}

	// 장타율
	public float SLG
	{
		get { return RecordCalc.SLG(HIT, AB, GetRecord(Type.Hit2), GetRecord(Type.Hit3), GetRecord(Type.Homerun)); }
	}

	// OPS
	public float OPS
	{
		get { return RecordCalc.OPS(OBP, SLG); }
	}

	#endregion

	#region [ Interface ]

	public void SetBaseInfo(int _enchant, int _position)
	{
		// Both values are cast to byte, so anything outside 0 to 255 wraps, e.g. 300 becomes 44.
		enchant = (byte)_enchant;

		position = (byte)_position;
	}

	/// <summary>
	/// Sets only order and leaves lineup unchanged; order 0 marks the batter as not playing.
	/// </summary>
	public void SetGamePlay(int _order)
	{
		// 게임참여를 설정
		order = (byte)_order;
	}

	/// <summary>
	/// 타순 line (0 ~ 8) 의 order 번째 선수로 경기에 나왔다 (1 이면 선발, 2 부터 교체)
	/// </summary>
	public void SetGamePlay(int _line, int _order)
	{
		lineup = _line;
		order = (byte)_order;
	}

	// 타순 (0 ~ 8)
	public int lineup { get; private set; }

	#endregion

	#region [ Interface Record ]

	public void Add(BatterRecord objRecord)
	{
		// Reads the other record through its indexer and adds through AddRecord, so negative
		// counters in objRecord are skipped; identity, lineup and base info are not touched.
		int count = (int)Type.MAX;
		for (int i = 0; i < count; ++i)
		{
			this.AddRecord((Type)i, objRecord[i]);
		}
	}

	public void CopyTo(BatterRecord objRecord)
	{
		// The private setters of the other record can be written because both are the same class;
		// its counter array is not replaced, only its slots are overwritten.
		objRecord.uID = this.uID;
		objRecord.subID = this.subID;
		objRecord.teamID = this.teamID;

		objRecord.enchant = this.enchant;
		objRecord.position = this.position;

		objRecord.order = this.order;
		objRecord.lineup = this.lineup;

		int count = (int)Type.MAX;
		for (int i = 0; i < count; ++i)
		{
			objRecord.record[i] = this.record[i];
		}
	}

	public BatterRecord Clone()
	{
		// The new record gets its own counter array, so changing the clone never changes this
		// record.
		BatterRecord objRecord = new BatterRecord(this.uniqueID, this.playerUID, this.teamID);
		this.CopyTo(objRecord);
		return objRecord;
	}
	#endregion

	#region [ Comparer ]

	public static int CompareByTeam(BatterRecord left, BatterRecord right)
	{
		// Ascending by teamID, unlike the counting comparers.
		return (left.teamID > right.teamID) ? 1 : (left.teamID < right.teamID) ? -1 : 0;
	}

	// 타순은 오름차순, 같은 타순은 나온 차례로
	public static int CompareByLineupNo(BatterRecord left, BatterRecord right)
	{
		// e.g. two batters in lineup 3 with order 1 and 2: the starter with 1 comes first, and any
		// batter in lineup 2 comes before both.
		return (left.lineup != right.lineup) ? left.lineup.CompareTo(right.lineup) : left.order.CompareTo(right.order);
	}

	/// <summary>
	/// The counting comparers sort in descending order: the larger value comes first.
	/// </summary>
	public static int CompareByGame(BatterRecord left, BatterRecord right)
	{
		// Returns 1 when left is smaller, so List.Sort puts larger counts first; equal counts
		// return 0 with no tie-break.
		return (left.GetRecord(Type.Game) < right.GetRecord(Type.Game)) ? 1
			 : (left.GetRecord(Type.Game) > right.GetRecord(Type.Game)) ? -1 : 0;
	}

	public static int CompareByBat(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.Bat) < right.GetRecord(Type.Bat)) ? 1
			 : (left.GetRecord(Type.Bat) > right.GetRecord(Type.Bat)) ? -1 : 0;
	}

	public static int CompareBySacrificeHit(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.SacrificeHit) < right.GetRecord(Type.SacrificeHit)) ? 1
			 : (left.GetRecord(Type.SacrificeHit) > right.GetRecord(Type.SacrificeHit)) ? -1 : 0;
	}

	public static int CompareByHit1(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.Hit1) < right.GetRecord(Type.Hit1)) ? 1
			 : (left.GetRecord(Type.Hit1) > right.GetRecord(Type.Hit1)) ? -1 : 0;
	}

	public static int CompareByHit2(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.Hit2) < right.GetRecord(Type.Hit2)) ? 1
			 : (left.GetRecord(Type.Hit2) > right.GetRecord(Type.Hit2)) ? -1 : 0;
	}

	public static int CompareByHit3(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.Hit3) < right.GetRecord(Type.Hit3)) ? 1
			 : (left.GetRecord(Type.Hit3) > right.GetRecord(Type.Hit3)) ? -1 : 0;
	}

	public static int CompareByHomerun(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.Homerun) < right.GetRecord(Type.Homerun)) ? 1
			 : (left.GetRecord(Type.Homerun) > right.GetRecord(Type.Homerun)) ? -1 : 0;
	}

	public static int CompareByRBI(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.RBI) < right.GetRecord(Type.RBI)) ? 1
			 : (left.GetRecord(Type.RBI) > right.GetRecord(Type.RBI)) ? -1 : 0;
	}

	public static int CompareByRuns(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.Runs) < right.GetRecord(Type.Runs)) ? 1
			 : (left.GetRecord(Type.Runs) > right.GetRecord(Type.Runs)) ? -1 : 0;
	}

	public static int CompareByStealTry(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.StealTry) < right.GetRecord(Type.StealTry)) ? 1
			 : (left.GetRecord(Type.StealTry) > right.GetRecord(Type.StealTry)) ? -1 : 0;
	}

	public static int CompareByStealSuccess(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.StealSuccess) < right.GetRecord(Type.StealSuccess)) ? 1
			 : (left.GetRecord(Type.StealSuccess) > right.GetRecord(Type.StealSuccess)) ? -1 : 0;
	}

	public static int CompareByStrikeOut(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.StrikeOut) < right.GetRecord(Type.StrikeOut)) ? 1
			 : (left.GetRecord(Type.StrikeOut) > right.GetRecord(Type.StrikeOut)) ? -1 : 0;
	}

	public static int CompareByBalls(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.Balls) < right.GetRecord(Type.Balls)) ? 1
			 : (left.GetRecord(Type.Balls) > right.GetRecord(Type.Balls)) ? -1 : 0;
	}

	public static int CompareByBallD(BatterRecord left, BatterRecord right)
	{
		return (left.GetRecord(Type.BallD) < right.GetRecord(Type.BallD)) ? 1
			 : (left.GetRecord(Type.BallD) > right.GetRecord(Type.BallD)) ? -1 : 0;
	}

	public static int CompareByAB(BatterRecord left, BatterRecord right)
	{
		// AB and HIT are recomputed on every comparison during a sort.
		return (left.AB < right.AB) ? 1 : (left.AB > right.AB) ? -1 : 0;
	}

	public static int CompareByHIT(BatterRecord left, BatterRecord right)
	{
		return (left.HIT < right.HIT) ? 1 : (left.HIT > right.HIT) ? -1 : 0;
	}

	/// <summary>
	/// Rates sort descending too; ties go to more at-bats.
	/// </summary>
	public static int CompareByAVG(BatterRecord left, BatterRecord right)
	{
		// e.g. two .300 hitters with AB 50 and 100: the one with 100 comes first.
		return (left.AVG < right.AVG) ? 1
			 : (left.AVG > right.AVG) ? -1
			 : (left.AB < right.AB) ? 1
			 : (left.AB > right.AB) ? -1 : 0;
	}

	public static int CompareByOBP(BatterRecord left, BatterRecord right)
	{
		return (left.OBP < right.OBP) ? 1
			 : (left.OBP > right.OBP) ? -1
			 : (left.AB < right.AB) ? 1
			 : (left.AB > right.AB) ? -1 : 0;
	}

	public static int CompareBySLG(BatterRecord left, BatterRecord right)
	{
		return (left.SLG < right.SLG) ? 1
			 : (left.SLG > right.SLG) ? -1
			 : (left.AB < right.AB) ? 1
			 : (left.AB > right.AB) ? -1 : 0;
	}

	public static int CompareByOPS(BatterRecord left, BatterRecord right)
	{
		return (left.OPS < right.OPS) ? 1
			 : (left.OPS > right.OPS) ? -1
			 : (left.AB < right.AB) ? 1
			 : (left.AB > right.AB) ? -1 : 0;
	}

	#endregion

	#region [ Type enum ]

	/// <summary>
	/// The enum value is the array index.
	/// </summary>
	public enum Type : int
	{
		/// <summary>
		/// Values follow declaration order from 0, so inserting a member in the middle shifts the
		/// index of every later counter.
		/// </summary>
		Game,			// 출장
		Bat,			// 타석
		SacrificeHit,			// 희생타
		Hit1,			// 1루타
		Hit2,			// 2루타
		Hit3,			// 3루타
		Homerun,			// 홈런
		RBI,			// 타점
		Runs,			// 득점
		StealTry,			// 도루시도
		StealSuccess,			// 도루성공
		StrikeOut,			// 삼진
		Balls,			// 볼넷
		BallD,			// 사구
		BError,			// 실책출루

		/// <summary>
		/// MAX sizes the array and bounds the indexer; it is not a counter.
		/// </summary>
		MAX,
	}

	#endregion
}
