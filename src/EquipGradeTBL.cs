/// <summary>
/// 장비 등급 하나: 번호, 이름, 다음 등급 (0 이면 최고 등급이라 초월 불가).
/// </summary>
public class EquipGradeData
{
	public int				gradeNo;
	public string			gradeName;
	public int				gradeEquipNext;
}

/// <summary>
/// 장비 등급 테이블 (gradeNo 로 찾음).
/// </summary>
public class EquipGradeTBL : DicTBL<EquipGradeTBL, int, EquipGradeData>
{
	protected override void ReadRow(string[] cols)
	{
		EquipGradeData data = new EquipGradeData();

		int index = 0;
		data.gradeNo		= int.Parse(cols[index++]);
		data.gradeName		= cols[index++];
		data.gradeEquipNext	= int.Parse(cols[index++]);

		dicData.Add(data.gradeNo, data);
	}

	//------------------------------------------------------------------

	static public EquipGradeData GetData(int gradeNo)
	{
		return Find(gradeNo, true);
	}
}
