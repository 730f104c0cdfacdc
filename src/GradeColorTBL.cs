public class GradeColorData
{
	public int		minValue;		// 이 값 이상이면 이 등급
	public string	grade;			// 등급 글자 (S, A, B ...)
	public int		colorNo;		// ContentsColorTBL
	public float	alpha;
}

/// <summary>
/// Grades of a rating (MinValue, Grade, ColorNo, Alpha in 0 to 255): GetData gives the row of the
/// highest MinValue at or under the value.
/// </summary>
public abstract class GradeColorTBL<TBL, DATA> : ListTBL<TBL, DATA>
	where TBL : GradeColorTBL<TBL, DATA>, new()
	where DATA : GradeColorData, new()
{
	protected override void ReadRow(string[] cols)
	{
		DATA data = new DATA();

		int index = 0;
		data.minValue	= int.Parse(cols[index++]);
		data.grade		= cols[index++];
		data.colorNo	= int.Parse(cols[index++]);
		data.alpha		= int.Parse(cols[index++]) / 255f;

		lstData.Add(data);
	}

	protected override void Loaded()
	{
		lstData.Sort((a, b) => b.minValue.CompareTo(a.minValue));
	}

	static public DATA GetData(int value)
	{
		return Singleton<TBL>.Inst.lstData.Find(data => data.minValue <= value);
	}
}
