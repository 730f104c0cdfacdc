/// <summary>
/// Club occupy constants, one int per ClubOccupyDefine value and indexed by that enum (the first
/// row's columns after uID).
/// </summary>
public class ClubOccupyDefineTBL : LineTBL<ClubOccupyDefineTBL>
{
	int[]		data = new int[(int)ClubOccupyDefine.Max];
	int			rows;

	public override int length { get { return data.Length; } }

	public override void Destroy()
	{
		rows = 0;
	}

	// 첫 줄만 읽는다
	protected override void ReadRow(string[] cols)
	{
		if(0 < rows++) return;
		for(int i = 1; i < cols.Length; ++i)
		{
			if(i - 1 < data.Length) data[i - 1] = int.Parse(cols[i]);
			else Debug.LogErrorFormat("[TBL] {0} : data({1}) add failed!", ToString(), i - 1);
		}
	}

	//------------------------------------------------------------------
	static public int GetData(ClubOccupyDefine type)
	{
		if(Singleton<ClubOccupyDefineTBL>.Inst.data.Length <= (int)type)
		{
			Debug.LogErrorFormat("[TBL] {0} : data({1}) find failed!", Singleton<ClubOccupyDefineTBL>.Inst.ToString(), type);
			return 0;
		}
		return Singleton<ClubOccupyDefineTBL>.Inst.data[(int)type];
	}
}
