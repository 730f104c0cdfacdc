using UnityEngine;
using Club;

/// <summary>
/// The club occupation sub-scene: on entering it asks for the week's stadiums; a stadium's fields
/// are asked when it is looked at, and the club applies for one stadium a week (from the level and
/// with the club points of ClubOccupyDefineTBL, which the server checks and takes).
/// </summary>
public class ClubOccupyMainScene : ClubSubScene
{
	public ClubOccupyMainScene(ClubScene root)
		: base(root, Type.OccupyMain) { }

	public ClubOccupyMainSceneUI	subSceneUI	{ get; private set; }

	OccupyManager occupyMgr { get { return clubMgr.occupyMgr; } }

	public override void Enter()
	{
		base.Enter();

		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(970700), null);
		subSceneUI = sceneUI.ActiveClubSceneUI<ClubOccupyMainSceneUI>(ClubSceneUI.UIType.OccupyMain);
		if (subSceneUI != null)
		{
			subSceneUI.onRegist	= OnRegist;
			subSceneUI.onDetail	= OnDetail;
		}

		Net.GProtocol.OnSend_R_CLUB_OCCUPY_INFO();
	}

	public override void Exit()
	{
		subSceneUI = null;
		if (null != sceneUI)
			sceneUI.InactiveClubSceneUI<ClubOccupyMainSceneUI>(ClubSceneUI.UIType.OccupyMain);
		base.Exit();
	}

	public void Refresh()
	{
		occupyMgr.Sort_Stadium();
		if (subSceneUI != null)
			subSceneUI.Apply(occupyMgr);
	}

	public void RefreshFields(Occupy occupy)
	{
		if (subSceneUI != null && occupy != null)
			subSceneUI.ApplyFields(occupy);
	}

	/// <summary>
	/// A club applies once a week, while applying is open and with the club points it costs; the
	/// server's answer is told, and on success the stadiums are asked again.
	/// </summary>
	void OnRegist(Occupy occupy)
	{
		if (occupy == null)
			return;
		if (occupyMgr.IsSubmit() || !occupy.IsReceive())
		{
			MessageUI.Active(970710, 1.5f);
			return;
		}
		if (clubMgr.clubBase.clubPoint < ClubOccupyDefineTBL.GetData(ClubOccupyDefine.Apply_CP))
		{
			MessageUI.Active(970084, 1.5f);
			return;
		}
		Net.GProtocol.OnSend_R_CLUB_OCCUPY_REGIST(occupy.stadiumID, (byte)clubMgr.myMemberInfo.authLevel);
	}

	public void OnRegistResult(Net.Result result)
	{
		if (!result.isOK)
		{
			MessageUI.Active(970711, 1.5f);
			return;
		}
		MessageUI.Active(970712, 1.5f);
		Net.GProtocol.OnSend_R_CLUB_OCCUPY_INFO();
	}

	void OnDetail(Occupy occupy)
	{
		if (occupy != null)
			Net.GProtocol.OnSend_R_CLUB_OCCUPY_DETAIL(occupy.stadiumID);
	}
}
