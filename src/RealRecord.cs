/*
 * Holds a player's baseline stats as floats indexed by PlayerBaseRecord, together with identity,
 * enchant, position, year and lineup order. A record is built either empty from ids or from a
 * PlayerBase, whose base records are copied in slot by slot; innings are read from the OUT slot
 * and formatted as whole and third innings.
 */
using System;
using System.Collections.Generic;

public class RealRecord : IRecord
{
	#region [ Constructor ]

	public RealRecord(int _uID, int _pID, int _tID)
	{
		uID = _uID;
		subID = _pID;
		teamID = _tID;

		record = new float[(int)PlayerBaseRecord.Max];
	}

	public RealRecord(PlayerBase playerBase)
	{
		uID = playerBase.uniqueID;
		subID = playerBase.playerID;
		teamID = playerBase.teamID;

		// SetBaseInfo touches only enchant, position and year, so it can run before record is
		// allocated.
		SetBaseInfo(playerBase.playerEnchant, 
			(int)playerBase.mainPosition, playerBase.year);
        
		record = new float[(int)PlayerBaseRecord.Max];
		for (int i = 0; i < (int)PlayerBaseRecord.Max; ++i)
		{
			// SetRecord stores only positive values, so zero or negative base records leave the
			// slot at its default 0.
			SetRecord((PlayerBaseRecord)i, playerBase.playerData.baseRecord[i]);
		}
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

	public RecordType recordType { get { return RecordType.Real; } }

	// 강화상태
	public byte enchant { get; private set; }

	// 포지션 (유닛타입)
	public byte position { get; private set; }

	// 게임순번 (1~9:타순, 10:선발)
	public byte order { get; private set; }

    // 운영연도
    public int year { get; private set; }

    // 참여여부
	public bool isGamePlay { get { return (0 < order) ? true : false; } }

	// 투수여부
	public bool isPitcher { get { return (((int)UnitPosition.Pitcher <= position) &&
		                                  (position <= (int)UnitPosition.Closer)) ? true : false; } }

	public float[] record { get; private set; }
    
    #endregion

	#region [ Field : Another Status ]

	// 이닝수 (그냥 numOut임.)
	public float Inning { get { return GetRecord(PlayerBaseRecord.OUT); } }

	// 이닝수
	public string InningString
	{
		get
		{
			// Converts innings to outs; the added 0.01 absorbs float error before truncation.
			// Example: Inning 4.6667 gives 14.0101, so 14 outs, count 4, rest 2 and "4 2/3";
			// 0.3333 gives 1 out and "1/3"; 5.0 gives "5".
			int outs = (int)((this.Inning * 3) + 0.01);
			int count = outs / 3;
			int rest = outs % 3;
			if (rest == 0)
			{
				return count.ToString();
			}
			else
			{
				if (0 < count)
				{
					return string.Format("{0} {1}/3", count.ToString(), rest.ToString());
				}
				else
				{
					return string.Format("{0}/3", rest.ToString());
				}
			}
		}
	}

	#endregion

	#region [ 공용 ]

	public void Reset()
	{
		for (int i = 0; i < this.record.Length; ++i)
		{
			this.record[i] = 0;
		}
	}

	/// <summary>
	/// Unlike PitcherRecord.SetRecord, 0 is ignored here too, so a slot cannot be cleared this way;
	/// Reset or the indexer can clear it.
	/// </summary>
	public void SetRecord(PlayerBaseRecord type, float value)
	{
		if (0 < value)
		{
			this.record[(int)type] = value;
		}
	}

	public float GetRecord(PlayerBaseRecord type)
	{
		return this.record[(int)type];
	}

	public float this[int index]
	{
		get
		{
			if (0 <= index && index < (int)PlayerBaseRecord.Max)
			{
				return this.record[index];
			}
			return 0;
		}
		set
		{
			if (0 <= index && index < (int)PlayerBaseRecord.Max)
			{
				this.record[index] = value;
			}
		}
	}

	#endregion

	#region [ Interface ]

	public void SetBaseInfo(int _enchant, int _position, int _year)
	{
		enchant = (byte)_enchant;
		
		position = (byte)_position;

        year = _year;
    }

	#endregion

	#region [ Interface GamePlay ]

	public void SetGamePlay(int _order)
	{
		// 게임참여를 설정
		order = (byte)_order;
		this.LOG("[P.RECORD] P.{0} >> GamePlay : order.{1}", this.playerUID, _order);
    }

	#endregion

	#region [ Interface Record ]

	/// <summary>
	/// Copies the ids, year and each value into objRecord's own array element by element.
	/// </summary>
	public void CopyTo(RealRecord objRecord)
	{
        //원본의 field 정보를 할당
        objRecord.uID = this.uID;
		objRecord.subID = this.subID;
		objRecord.teamID = this.teamID;

        //원본의 base 정보를 할당
        objRecord.year = this.year;

        // 원본의 record 정보를 할당
        int count = (int)PlayerBaseRecord.Max;
		for (int i = 0; i < count; ++i)
		{
			objRecord.record[i] = this.record[i];
		}
	}

    public RealRecord Clone()
	{
		RealRecord objRecord = new RealRecord(this.uniqueID, this.playerUID, this.teamID);
		this.CopyTo(objRecord);
		return objRecord;
	}

	#endregion

	#region [ Development ]

	protected void LOG(string format, params object[] args)
	{
	}

	#endregion
}
