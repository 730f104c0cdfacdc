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
public class CommentatorTBL : Singleton<CommentatorTBL>, ITable
{
	Dictionary<CommentatorSoundType, CommentatorData>	dicData = new Dictionary<CommentatorSoundType, CommentatorData>();

	public override string ToString()
	{
		return string.Format("{0}({1})", "CommentatorTBL", dicData.Count);
	}

	public bool Initialize()
	{
		TableReader tr = new TableReader();
		if(!tr.Open("TBL", "CommentatorTBL")) return false;

		string[] cols;
		while(tr.ReadLine(out cols))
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

		tr.Close();
		return true;
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static public CommentatorData GetCommentatorData(CommentatorSoundType situation)
	{
		CommentatorData val = null;
		Singleton<CommentatorTBL>.Inst.dicData.TryGetValue(situation, out val);
		return val;
	}
}
