public class CommonMainBannerData
{
	public int		uID;
	public string	imageName;
	public int		linkCode;		// 0 < : 게임 내 이동 (AppMove)
	public int		linkSubCode;
	public string	linkURL;		// linkCode 가 없으면 웹으로
}

/// <summary>
/// The banners of the main menu: image, and where a touch leads (a game menu by link code, else a
/// web page).
/// </summary>
public class CommonMainBannerTBL : ListTBL<CommonMainBannerTBL, CommonMainBannerData>
{
	protected override void ReadRow(string[] cols)
	{
		CommonMainBannerData data = new CommonMainBannerData();

		int index = 0;
		data.uID			= int.Parse(cols[index++]);
		data.imageName		= cols[index++];
		data.linkCode		= int.Parse(cols[index++]);
		data.linkSubCode	= int.Parse(cols[index++]);
		data.linkURL		= (index < cols.Length) ? cols[index++] : string.Empty;

		lstData.Add(data);
	}
}
