using System.Collections.Generic;
using UnityEngine;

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
public class CommonMainBannerTBL : Singleton<CommonMainBannerTBL>, ITable
{
	public int length
	{
		get { return lstData != null ? lstData.Count : 0; }
	}

	List<CommonMainBannerData>	lstData;

	public CommonMainBannerTBL()
	{
		lstData = new List<CommonMainBannerData>();
	}

	public override string ToString()
	{
		return string.Format("{0}({1})", "CommonMainBannerTBL", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "CommonMainBannerTBL");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string _path, string file)
	{
		TableReader tr = new TableReader();
		if(!tr.Open(_path, file)) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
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

		tr.Close();
		return true;
	}
}
