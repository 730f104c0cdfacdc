using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 해설 상황 하나 : 우선순위와 멘트 그룹 번호들 (0 은 빈 칸).
/// </summary>
public class CommentatorData
{
	public CommentatorSoundType	Situation;
	public int					Priority;
	public int[]				CommentatorList = new int[0];
}

/// <summary>
/// 해설 상황 테이블 (상황, 우선순위, 그룹 1~N) : 상황마다 어느 멘트 그룹들을 차례로 말할지.
/// </summary>
public class CommentatorTBL : DicTBL<CommentatorTBL, CommentatorSoundType, CommentatorData>
{
	protected override void ReadRow(string[] cols)
	{
		CommentatorData data = new CommentatorData();

		int index = 0;
		data.Situation	= (CommentatorSoundType)int.Parse(cols[index++]);
		data.Priority	= int.Parse(cols[index++]);

		List<int> groups = new List<int>();
		while(index < cols.Length)
		{
			int id;
			if(int.TryParse(cols[index++], out id)) groups.Add(id);
		}
		data.CommentatorList = groups.ToArray();

		dicData[data.Situation] = data;
	}

	static public CommentatorData GetCommentatorData(CommentatorSoundType situation)
	{
		return Find(situation);
	}
}
