using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 컬렉션 하나 (테이블의 한 줄): 이름, 팀 그룹(구단 번호, 31 은 올스타), 리그, 보상 아이템, 대표 선수 사진,
/// 스페셜 여부. 보유 카드가 completeRate(%) 이상이면 보상을 받을 수 있다.
/// </summary>
public class CollectionSeriesData
{
	public enum State
	{
		Normal = 0,		// 진행 중
		NeedReward,		// 보상 받을 수 있음
		Complete,		// 보상 받음
	}

	public int		UniqueID;
	public int		NameID;
	public int		NameExID;
	public int		Group;
	public int		League;
	public int		RewardItemID;
	public int		RewardItemCount;
	public int		Image;
	public bool		isSpecial;
	public int		completeRate;

	public string	Name	{ get { return Manage.Utility.GetString(NameID); } }
	public string	NameEx	{ get { return Manage.Utility.GetString(NameExID); } }
}

/// <summary>
/// The collections (CollectionSeriesData) by their uID, in table order.
/// </summary>
public class CollectionTBL : DicTBL<CollectionTBL, int, CollectionSeriesData>
{
	List<CollectionSeriesData>	lstData = new List<CollectionSeriesData>();

	public override void Destroy()
	{
		base.Destroy();
		lstData.Clear();
	}

	protected override void ReadRow(string[] cols)
	{
		CollectionSeriesData data = new CollectionSeriesData();

		int index = 0;
		data.UniqueID			= int.Parse(cols[index++]);
		data.NameID				= int.Parse(cols[index++]);
		data.NameExID			= int.Parse(cols[index++]);
		data.Group				= int.Parse(cols[index++]);
		data.League				= int.Parse(cols[index++]);
		data.RewardItemID		= int.Parse(cols[index++]);
		data.RewardItemCount	= int.Parse(cols[index++]);
		data.Image				= int.Parse(cols[index++]);
		data.isSpecial			= int.Parse(cols[index++]) != 0;
		data.completeRate		= int.Parse(cols[index++]);

		dicData[data.UniqueID] = data;
		lstData.Add(data);
	}

	//------------------------------------------------------------------

	static public CollectionSeriesData GetData(int uID)
	{
		return Find(uID);
	}

	static public List<CollectionSeriesData> GetListData()
	{
		return Singleton<CollectionTBL>.Inst.lstData;
	}
}
