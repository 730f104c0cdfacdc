using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 멘트 한 줄 : 그룹, 조건(CommentatorCheckType)과 그 값, 소리 파일 이름.
/// </summary>
public class CommentatorListData
{
	public int		GroupID;
	public int		Func;
	public int		Param;
	public string	FileName = string.Empty;
}

/// <summary>
/// 멘트 그룹 테이블 (그룹, 조건, 값, 파일) : 그룹 안에서 조건이 맞는 줄 가운데 하나를 말한다.
/// </summary>
public class CommentatorListTBL : GroupTBL<CommentatorListTBL, int, CommentatorListData>
{
	protected override void ReadRow(string[] cols)
	{
		CommentatorListData data = new CommentatorListData();

		int index = 0;
		data.GroupID	= int.Parse(cols[index++]);
		data.Func		= int.Parse(cols[index++]);
		data.Param		= int.Parse(cols[index++]);
		data.FileName	= cols[index++];

		AddData(data.GroupID, data);
	}

	static public List<CommentatorListData> GetCommentatorListData(int groupID)
	{
		return Find(groupID);
	}
}
