/// <summary>
/// The guide pages: for each page and guide number, whether it is shown, its image and its text
/// in each language.
/// </summary>
/// <summary>
/// 가이드 한 장: 페이지와 번호, 표시 여부, 이미지, 언어별 설명.
/// </summary>
public class StringGuideData
{
	public int	uID;
	public int	pageNo;
	public int	guideNo;
	public bool	isActive;
	public string	guideIMG;
	public string[]	szDesc;
}

public class StringGuideTBL : DicTBL<StringGuideTBL, long, StringGuideData>
{
	protected override void ReadRow(string[] cols)
	{
		StringGuideData data = new StringGuideData();

		int index = 0;
		data.uID	= int.Parse(cols[index++]);
		data.pageNo	= int.Parse(cols[index++]);
		data.guideNo	= int.Parse(cols[index++]);
		data.isActive	= int.Parse(cols[index++]) != 0;
		data.guideIMG	= cols[index++];

		data.szDesc = new string[(int)GameSetting.LANGUAGE.MAX];
		for (int i = 0; i < data.szDesc.Length; ++i)
			data.szDesc[i] = (index < cols.Length) ? cols[index++] : string.Empty;
		dicData[Key(data.pageNo, data.guideNo)] = data;
	}

	//------------------------------------------------------------------

	static long Key(int pageNo, int guideNo)
	{
		return ((long)pageNo << 32) | (uint)guideNo;
	}

	static public StringGuideData GetData(int pageNo, int guideNo)
	{
		StringGuideData val = null;
		Singleton<StringGuideTBL>.Inst.dicData.TryGetValue(Key(pageNo, guideNo), out val);
		return val;
	}
}
