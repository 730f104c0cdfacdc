/// <summary>
/// 훈련슬롯 오픈비용 테이블
/// </summary>
public class TrainingOpenCostTBL : Singleton<TrainingOpenCostTBL>, ITable
{
	#region Member variables...
	/// <summary>
	/// Both costs come from the first table row only and stay 0 if the file has no rows.
	/// </summary>
	int								goldCost			= 0;       //골드 비용
	int								starCost			= 0;	 //별 비용
	


	#endregion

	#region Constructor...
	public TrainingOpenCostTBL()
	{
		
	}

	public new string ToString()
	{
		return( string.Format( "TrainingOpenCostTBL" ) );
	}
	#endregion

	#region Table functions...
	public bool Initialize()
	{
		return LoadData( "TBL", "TrainingOpenCostTBL" );
	}

	/// <summary>
	/// Leaves both costs unchanged.
	/// </summary>
	public void Destroy()
	{
		
	}

	/// <summary>
	/// 로드
	/// </summary>
	private bool LoadData(string path, string file)
	{
		TableReader Reader = new TableReader();
		if(!Reader.Open(path, file, false))
			return false;

		string[] strArray;
		// A single row is read, so any further rows in the file are ignored.
		if(Reader.ReadLine(out strArray))
		{
			int iNum = 0;

			goldCost			= int.Parse( strArray[iNum++] );		//[int:2] 골드
			starCost			= int.Parse( strArray[iNum++] ); //별

			
		}

		Reader.Close();
		
		return true;
	}

	#endregion

	#region Helper functions..	
	/// <summary>
	/// Reads through Inst, so any instance returns the singleton's values.
	/// </summary>
	public int GetGoldCost()
	{
		return Inst.goldCost;
	}
	public int GetStartCost()
	{
		return Inst.starCost;
	}	
	#endregion
}
