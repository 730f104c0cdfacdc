using System.Collections.Generic;
using UnityEngine;

public class TeamColorData
{
	public int		uID;
	public int		r;
	public int		g;
	public int		b;

	public Color	color		{ get { return new Color(r / 255f, g / 255f, b / 255f, 1f); } }
	public Color	mainColor	{ get { return color; } }
}

/// <summary>
/// 팀 색 (uID, R, G, B : 0~255). 팀 그룹의 주/보조/심볼 색과 유니폼의 번호, 테두리, 이름 색이 이 번호를 쓴다.
/// </summary>
public class TeamColorTBL : DicTBL<TeamColorTBL, int, TeamColorData>
{
	protected override void ReadRow(string[] cols)
	{
		TeamColorData data = new TeamColorData();

		int index = 0;
		data.uID	= int.Parse(cols[index++]);
		data.r		= int.Parse(cols[index++]);
		data.g		= int.Parse(cols[index++]);
		data.b		= int.Parse(cols[index++]);

		dicData[data.uID] = data;
	}

	static public TeamColorData GetData(int uID)
	{
		TeamColorData val = null;
		if(!Singleton<TeamColorTBL>.Inst.dicData.TryGetValue(uID, out val))
			return null;
		return val;
	}
}
