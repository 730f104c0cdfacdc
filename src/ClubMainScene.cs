using UnityEngine;
using Club;

/// <summary>
/// The club house sub-scene of a member: on entering it asks for the club's info and its member
/// list; the daily check and the donation go to the server from here, and their answers refresh
/// the screen; the club occupation opens from here.
/// </summary>
public class ClubMainScene : ClubSubScene
{
	// 기부 종류 (ClubDonateTBL uID) : 1 골드, 2 캐시
	public const int DonateGold = 1;
	public const int DonateCash = 2;

	public ClubMainScene(ClubScene root)
		: base(root, Type.Main) { }

	public ClubMainSceneUI	subSceneUI	{ get; private set; }

	public override void Enter()
	{
		base.Enter();

		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(970428), null);
		subSceneUI = sceneUI.ActiveClubSceneUI<ClubMainSceneUI>(ClubSceneUI.UIType.Main);
		if (subSceneUI != null)
		{
			subSceneUI.onDailyCheck	= OnDailyCheck;
			subSceneUI.onDonate		= OnDonate;
			subSceneUI.onSearch		= OnSearch;
			subSceneUI.onOccupy		= OnOccupy;
			subSceneUI.Apply();
		}

		Net.GProtocol.OnSend_R_CLUB_MYCLUB_INFO();
		Net.GProtocol.OnSend_R_CLUB_MEMBER_LIST(clubMgr.clubBase.clubKey);
	}

	public override void Exit()
	{
		subSceneUI = null;
		if (null != sceneUI)
			sceneUI.InactiveClubSceneUI<ClubMainSceneUI>(ClubSceneUI.UIType.Main);
		base.Exit();
	}

	public void Refresh()
	{
		if (subSceneUI != null)
			subSceneUI.Apply();
	}

	/// <summary>
	/// Once a day; a check already made is told, not sent.
	/// </summary>
	void OnDailyCheck()
	{
		if (clubMgr.dailyCheck.isCheck)
		{
			MessageUI.Active(970080, 1.5f);
			return;
		}
		Net.GProtocol.OnSend_R_CLUB_ATTENDANCE_RECV();
	}

	/// <summary>
	/// Donates the first gold unit of the donation table; a user with less gold than the unit is
	/// told so and nothing is sent.
	/// </summary>
	void OnDonate()
	{
		ClubDonateData data = ClubDonateTBL.GetMoneyData(DonateGold);
		if (data == null)
			return;

		if (Singleton<UserBase>.Inst.GetMoney(E_GAME_MONEY.GOLD) < data.unit)
		{
			MessageUI.Active(970084, 1.5f);
			return;
		}
		Net.GProtocol.OnSend_R_CLUB_MONEY_DONATE(data.unit, 0, data.rewardValue1, data.rewardValue2);
	}

	void OnSearch()
	{
		scene.sceneMgr.Push(Type.Search);
	}

	void OnOccupy()
	{
		scene.sceneMgr.Push(Type.OccupyMain);
	}
}
