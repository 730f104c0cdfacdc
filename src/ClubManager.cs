using UnityEngine;

/// <summary><para type="description">컨텐츠 Club 설정 시 정보 클래스 </para></summary>
public class ClubManager : Singleton<ClubManager>
{
	//	Attributes.
	public ClubSceneState	sceneState			{ get; private set; }
	/// <summary>
	/// Tracks the club server connection; OnConnectStatus is its only setter, and Initialize sets
	/// it back to None.
	/// </summary>
	public Club.ConnectState connectState		{ get; private set; }
	public Club.ClubUnit	userClub			{ get; private set; }			//> 유저 클럽 정보
	public Club.DailyCheck	dailyCheck			{ get; private set; }
	public Club.Community	community			{ get; private set; }
	public Club.Mission		mission				{ get; private set; }
	public Club.SearchInfo	searchInfo			{ get; private set; }
	public Club.Users		waitingUsers		{ get; private set; }			//> 대기자 리스트
	public Club.MainInfo    mainInfo            { get; private set; }
    public Club.OccupyManager   occupyMgr       { get; private set; }           //> 클럽 점령전
	public Club.User		myMemberInfo		{ get; set; }					//> 내 멤버 정보 ( 가입 승인 or 초대 승인 완료에 셋팅 )
	public bool				isExpel				{ get; set; }					//> 추방 당했을 경우만 사용
	public int				joinRecvCount		{ get; set; }					//> 가입 초대 받은 리스트 수

	//	Properties.
	/// <summary><para type="description">클럽 소속 정보</para></summary>
	public Club.ClubBase	clubBase		{ get	{ return (userClub != null) ? userClub.clubBase : null ;}	}
	/// <summary><para type="description">클럽 버프 정보</para></summary>
	public Club.Buffs		buffs			{ get	{ return (userClub != null) ? userClub.buffs : null ;}	}
	/// <summary><para type="description">클럽 엠블럼 정보</para></summary>
	public Club.Emblem		clubEmblem		{ get	{ return (clubBase != null) ? clubBase.emblem : null ;}	}
	/// <summary><para type="description">클럽 멤버 리스트</para></summary>
	public Club.Users		members			{ get	{ return (userClub != null) ? userClub.members : null ;}	}
	/// <summary><para type="description">클럽 리스트 유저</para></summary>
	public Club.Users		online			{ get	{ return (userClub != null) ? userClub.online : null ;}		}
	/// <summary><para type="description">클럽 소속 유무</para></summary>
	public bool				isJoin			{ get	{ return (clubBase != null && clubBase.isJoin) ? true : false;	}}
	
	
	// 처음 쓰일 때 (로그인의 데이터 로드가 clubBase 를 읽는다) 바로 쓸 수 있게 만든다.
	public ClubManager()
	{
		Initialize();
	}

	//	Member Methods.
	public void Initialize()
	{
		// Every sub-object is created here; Destroy and OnLeaveClub call into them without null
		// checks.
		connectState	= Club.ConnectState.None;
		userClub		= new Club.ClubUnit( null );
		myMemberInfo	= new Club.User();
		dailyCheck		= new Club.DailyCheck();
		community		= new Club.Community();
		mission			= new Club.Mission();
		searchInfo		= new Club.SearchInfo();
		waitingUsers	= new Club.Users(0);
		mainInfo		= new Club.MainInfo();
        mainInfo.Initialize();
        occupyMgr       = new Club.OccupyManager();
    }

	/// <summary>
	/// Nulls userClub, dailyCheck, community, mission, mainInfo and occupyMgr after clearing them,
	/// so a second Destroy or any OnLeaveClub afterwards throws until Initialize runs again.
	/// </summary>
	public void Destroy()
	{
		userClub.Clear();
		userClub		= null;
		
		dailyCheck.Clear();
		dailyCheck		= null;

		community.Clear();
		community		= null;

		mission.Clear();
		mission			= null;

        mainInfo.Destroy();
        mainInfo        = null;

        occupyMgr.Clear();
        occupyMgr       = null;
	}
	
	public void CleanUp()
	{
	}

	public void OnStatus( ClubSceneState _state )
	{
		sceneState = _state;
	}

	public void OnConnectStatus( Club.ConnectState _state )
	{
		connectState = _state;
	}
	
	// 클럽 추방 수신 시간 때문에 미리 폭파시키면 안됨
	public void OnExpelClub( bool bExile )
	{
		isExpel = bExile;
	}
	

	/// <summary>
	/// Clears club data in place and keeps the objects for reuse. The buffs getter reads userClub,
	/// which is still non-null here, so buffs is reached through the just-cleared unit.
	/// </summary>
	public bool OnLeaveClub()
	{
		userClub.Clear();
		dailyCheck.Clear();
		community.Clear();
		mission.Clear();
		buffs.Clear();
		
		return true;
	}

	/// <summary>
	/// Opens the connection with the result callback first, then registers the message receiver.
	/// </summary>
	public void ConnectCServer( NetworkCallBack.OnConnectResult resCallback, NetworkCallBack.OnRecvMessageCx recvCallback )
	{
		NetworkManager.Inst.ConnectToServerEx( resCallback, SERVER_TYPE.CSERVER );
		NetworkManager.Inst.CallBackRecvCx( recvCallback );
	}
}
