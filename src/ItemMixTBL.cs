public class itemMixGuaranteed
{
	public int	minPart;
	public int	epCost;		// 솜씨포인트
	public int	starPoint;		// 별 포인트
	public bool[]	grade;		// 나올 수 있는 등급
}

/// <summary>
/// Equipment combine (TBL/ItemMixTBL: MinPart, EPCost, StarPoint, then 0/1 for each grade C, B, A, S the
/// result can have): the row of the highest MinPart at or under the summed material value.
/// </summary>
public class ItemMixTBL : ListTBL<ItemMixTBL, itemMixGuaranteed>
{
	protected override void ReadRow(string[] cols)
	{
		itemMixGuaranteed data = new itemMixGuaranteed();

		int index = 0;
		data.minPart	= int.Parse(cols[index++]);
		data.epCost		= int.Parse(cols[index++]);
		data.starPoint	= int.Parse(cols[index++]);
		data.grade		= new bool[cols.Length - index];
		for (int i = 0; i < data.grade.Length; ++i)
			data.grade[i] = int.Parse(cols[index++]) != 0;

		lstData.Add(data);
	}

	protected override void Loaded()
	{
		lstData.Sort((a, b) => b.minPart.CompareTo(a.minPart));
	}

	//------------------------------------------------------------------

	static public itemMixGuaranteed GetData(int mixPart)
	{
		return Singleton<ItemMixTBL>.Inst.lstData.Find(data => data.minPart <= mixPart);
	}

	static public void GetMixCost(int mixPart, out int epCost, out int starPoint)
	{
		itemMixGuaranteed data = GetData(mixPart);
		epCost = (null != data) ? data.epCost : 0;
		starPoint = (null != data) ? data.starPoint : 0;
	}
}
