using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 훈련에 필요한 정보 모음
/// </summary>
public class TrainingCostData
{
	/// <summary>
	/// Cost of one training step.
	/// </summary>
	public class Cost
	{
		public int		trainingStep		= 0;
		public int		trainingClearTime	= 0;
		public int		trainingCostMoney	= 0;
		public int		trainingCostItemKind= 0;
		public int		trainingCostItemCount	= 0;

		public Cost (){}
	}


	public int				playerKind = 0;
	public int				trainingBase			= 0;
	public int				trainingMaxCount		= 0;
	public const int		Max = 10;
	public List<Cost>		cost = null;            //훈련 단계별 값이 들어온다 (최대 10단계)
	//=========================================================================
    // Public Interface
    //=========================================================================	
	public TrainingCostData()
	{
		cost = new List<Cost>();
	}

	/// <summary>
	/// 훈련단계 체크
	/// 값을 잘 못 넣어 줄경우 null 이 리턴된다.
	/// </summary>
	public Cost GetCost( int trainingStep )
	{
		foreach( Cost item in cost )
		{
			if( item.trainingStep == trainingStep )
				return item;
		}

		return null;
	}
}

public class TrainingCostTBL : Singleton<TrainingCostTBL>, ITable
{
	#region Member variables...
	/// <summary>
	/// The key packs playerKind into the upper bits and trainingBase into the low 8 bits.
	/// </summary>
	Dictionary<int, TrainingCostData>	dicData = null;		// key: (선수종류 << 8 | 훈련기초) : Value : TrainingCostData
	private int							count = 0;
	#endregion

	#region Constructor...
	public TrainingCostTBL()
	{
		dicData = new Dictionary<int, TrainingCostData>();
	}

	public new string ToString()
	{
		return( string.Format( "TrainingCostTBL({0})", dicData.Count ) );
	}
	#endregion

	#region Table functions...
	public bool Initialize()
	{
		return LoadData( "TBL", "TrainingCostTBL" );
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	///  TBL 파일로 부터 훈련 비용 데이터들을 로드한다
	/// </summary>
	private bool LoadData(string path, string file)
	{
		TableReader Reader = new TableReader();
		if(!Reader.Open(path, file, false))
			return false;

		string[] strArray;
		while(Reader.ReadLine(out strArray))
		{
			int iNum = 0;

			TrainingCostData data = new TrainingCostData();
			data.playerKind				= int.Parse( strArray[iNum++] );		//[int:2] 선수종류
			data.trainingBase			= int.Parse( strArray[iNum++] ); //훈련기초[int:3]
			data.trainingMaxCount		= int.Parse( strArray[iNum++] ); //훈련최대기회[int:1]

			// Every row must hold Max steps, each with 4 columns. Steps are numbered 1 to Max, not
			// read from the file.
			for(int i = 0; i < TrainingCostData.Max; i++)
			{
				TrainingCostData.Cost temp = new TrainingCostData.Cost();

				temp.trainingStep			= i + 1;									//[int:1] = 값이 1씩 증가
				temp.trainingClearTime		= int.Parse( strArray[iNum++] );            //훈련시간[int:1만, 2만, 3만, 4만]
				temp.trainingCostMoney		= int.Parse( strArray[iNum++] );			//훈련비용[int:50, 100, 150, 200]
				temp.trainingCostItemKind	= int.Parse( strArray[iNum++] );			//훈련아이템[int:20000,20000,20000,20000]
				temp.trainingCostItemCount	= int.Parse( strArray[iNum++] );			//훈련아이템수량[int:5,10,15,20]

				data.cost.Add( temp );
			}

			// Add throws if a kind and base pair appears twice.
			dicData.Add(GetKey(data.playerKind, data.trainingBase), data);
			count++;
		}

		Reader.Close();

		return true;
	}

	/// <summary>
	/// For example, kind 2 and base 3 give (2&lt;&lt;8)|3 = 515. A base of 256 or more would
	/// overlap the kind bits, and two pairs could then share a key.
	/// </summary>
	private static int GetKey(int playerKind, int trainingBase)
	{
		return (playerKind << 8) | trainingBase;
	}

	#endregion

	#region Helper functions..

	/// <summary>
	/// 선수종류, 선수트레이닝 기초를 이용하여 훈련비용정보를 가져오는 함수
	/// </summary>
	public static TrainingCostData GetData(int playerKind, int trainingBase)
	{
		TrainingCostData data = null;
		if( Inst.dicData.ContainsKey( GetKey(playerKind, trainingBase) ) )
			data = Inst.dicData[GetKey(playerKind, trainingBase)];

		return data;
	}

	#endregion
}
