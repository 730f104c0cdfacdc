/*
 * Shows another user's roster lineup in a box. Open activates the box, and ApplyLineup stores the
 * roster and rank data and fills the team, deck, uniform and rate panels. RefreshUI then redraws
 * the roster button, the toggles and the player list. The pitcher/batter, DH and roster handlers
 * change the shared setInfo and call RefreshUI or ApplyLineup, so setInfo together with the stored
 * userRosterInfo drives every redraw. The friend and versus buttons send requests for the user
 * being shown.
 */
using System.Collections.Generic;

using UnityEngine;

public class UserLineupViewBoxUI : UIBase
{

    #region Variables
	[SerializeField] UIButtonEx buttonEx_FriendRequest  = null;
	[SerializeField] UIButtonEx buttonEx_FriendDelete  = null;
	[SerializeField] UIButtonEx buttonEx_SendVersus = null;
	[SerializeField] UIButton button_Roster = null;
	[SerializeField] RosterSelectBoxUI uiRosterSelectBox = null;
	[SerializeField] Unit.TeamInfoUI unit_TeamInfo = null;
	[SerializeField] LineupViewPlayerListUI uiLineupList = null;
	[SerializeField] TeamDeckIDsInfoUI uiTeamDeckInfo = null;
	[SerializeField] UniformInfoItemUI uiUniformInfo = null;
	public LineupToggleGroupUI uiToggleGroup = null;
	public VersusRateRecordsInfoUI uiRateRecordsInfo = null;

	/// <summary>
	/// Created in Init with selection type None. The handlers below change its roster number,
	/// lineup type, DH flag and selected players, and the panels read it when they are redrawn.
	/// </summary>
	public LineupBoxSetInfo setInfo { get; private set; }
	private static bool isFixedRoster = false;
	/// <summary>
	/// For example, rosterCount 2 gives true and 1 gives false; ApplyLineup must have stored
	/// userRosterInfo first.
	/// </summary>
	private bool isMultiRoster { get {  return (1 < userRosterInfo.rosterCount) ? true : false;} }

	private UserVsRankInfo userVsRankInfo;
	private UserRosterInfo userRosterInfo;
    #endregion Variables


	#region Initialize
	public override void Init()
	{
		base.Init();

		setInfo = new LineupBoxSetInfo(LineupView.ContentsType.UserView, true, LineupBoxSetInfo.SelectType.Only);
		setInfo.SetSelectType(LineupBoxSetInfo.SelectType.None);
		if(null != uiTeamDeckInfo) uiTeamDeckInfo.Init();
		if(null != uiUniformInfo) uiUniformInfo.Init();
		if(null != uiToggleGroup) uiToggleGroup.Init();
		if(null != uiRosterSelectBox) 
		{
			uiRosterSelectBox.Init();
			uiRosterSelectBox.OnClose();
		}
		if(null != uiLineupList)
		{
			uiLineupList.Init();
			// Only clicks are wired; the list's onPressCard is left unset here.
			uiLineupList.onClickCard = OnClickPlayer;
		}
		if(null != uiRateRecordsInfo) uiRateRecordsInfo.Init();
		
		BoxBaseFrameUI uiFrame = GetComponent<BoxBaseFrameUI>();
		if(null != uiFrame)
		{
			uiFrame.SetTitleString(900169);
		}

		SetStaticUI();
    }

	public override bool Shuts()
	{
		OnClose();
		return true;
	}

	#region SetUI
	private void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "Label_ActionText", 913022);
		UIUtil.SetLabel(transform, "Label_SimulText", 913023);
		UIUtil.SetLabel(transform, "Label_TeamRecordDesc", 900148);

		UIUtil.SetButton(buttonEx_FriendRequest, true, 961003);
		UIUtil.SetButton(buttonEx_FriendDelete, true, 913025);
		UIUtil.SetButton(buttonEx_SendVersus, true, 913026);
	}
    #endregion SetUI
    #endregion Initialize


    #region Apply
    /// <summary>
    /// The roster number is stored before the lookup. If FindRoster returns null, the new number
    /// stays in setInfo and RefreshUI still runs, but the header panels keep the previous roster's
    /// data.
    /// </summary>
    public void ApplyLineup(int _rosterNo, UserRosterInfo userInfo, UserVsRankInfo userVsRank)
	{
		setInfo.SetRosterNo(_rosterNo);

		userRosterInfo = userInfo;
		userVsRankInfo = userVsRank;
		Roster roster = userRosterInfo.FindRoster(setInfo.rosterNo);
		if(roster != null)
		{
			// The team symbol and uniform use the team ID derived from the user's team number, not
			// from the roster.
			int teamID = Manage.Utility.GetTeamIDFromTeamNO(userRosterInfo.userTeamNo);
			
			if(null != unit_TeamInfo)
			{
				unit_TeamInfo.SetTeamSymbolFromTeamID(teamID, UnitEnum.TeamSymbol.Symbol_32);
				unit_TeamInfo.SetUserName(userRosterInfo.userName);
				unit_TeamInfo.SetUserNation(userRosterInfo.userNation, true);
			}

			if(null != uiTeamDeckInfo)
			{
				uiTeamDeckInfo.Apply(roster.teamDeckIDs);
			}

			if(null != uiUniformInfo)
			{
				uiUniformInfo.Apply(teamID, roster.uniformItemID);
			}

			uiToggleGroup.Apply(setInfo);
			SetRateRecordInfo(userVsRank);
		}
		RefreshUI();
	}
	
	/// <summary>
	/// Clears the selection first, so every lineup, DH or roster change starts with nothing
	/// highlighted. Pitcher views list the lineup pitchers; batter views take the full batter
	/// lineup with DH and pass starterNo without it. The list gets no TeamRecord, season false and
	/// non-clickable cards, so the stamina bars stay hidden.
	/// </summary>
	public void ApplyPlayers()
	{
		setInfo.SelPlayersClear();
		
		Roster roster = userRosterInfo.FindRoster(setInfo.rosterNo);
		if(roster != null)
		{
			List<PlayerBase> playerList;
			if(true == setInfo.isPitcherType)
			{
				playerList = roster.GetLineupPitchers();
			}
			else //타자
			{
				if(true == setInfo.isDH)
				{
					playerList = roster.GetLineupBatters();
				}
				else
				{
					playerList = roster.GetLineupBatters(setInfo.starterNo);
				}
			}
			uiLineupList.Apply(setInfo, playerList, null, false, false);
			uiLineupList.SetSelectActive(setInfo);
		}
	}

	List<PlayerBase> GetLineupPlayers(PlayerBase[] lineup)
	{
		return null;
	}
	#endregion Apply
		

	#region SetUI_Active
	/// <summary>
	/// ApplyPlayers rebuilds the list from the current setInfo, and each refresh ends with the
	/// roster select box hidden.
	/// </summary>
	private void RefreshUI()
	{
		SetRosterButton(setInfo);
		SetToggleGroup(setInfo);
		
		ApplyPlayers();

		UIUtil.SetActive(uiRosterSelectBox, false);
	}
	
	public void OnClose()
	{
		SetActive(false);
	}

	/// <summary>
	/// Roster 1 is named "A"; every other number, such as 0 or 3, is named "B".
	/// </summary>
	private string GetRosterName(int _rosterNo)
	{
		if(_rosterNo == 1)
		{
			return "A";
		}
		return "B";
	}

	private void SetRosterButton(LineupBoxSetInfo _setInfo)
	{
		UIUtil.SetButton(button_Roster,true, Manage.Utility.GetStringFormat(912017, new string[]{GetRosterName(_setInfo.rosterNo)}));
	}
	
	private void SetToggleGroup(LineupBoxSetInfo _setInfo)
	{
		if(null != uiToggleGroup)
		{
			uiToggleGroup.Apply(_setInfo);
		}
	}

	/// <summary>
	/// Always hides the friend-request button. Delete and versus are shown only for another user
	/// who is an accepted friend in the friend scene or a club member in the club scene. Delete is
	/// enabled only for a friend, and versus only when that user is online; for example, an online
	/// club member gets a disabled delete and an enabled versus.
	/// </summary>
	public void SetActiveByFriendButton()
	{
		bool isFriend = false;
		bool isOnline = false;
		bool isActiveByFriend = IsFriendlyUser(AppScene.sceneType, userRosterInfo.userIndex, ref isOnline, ref isFriend);

		UIUtil.SetActive(buttonEx_FriendRequest, false);
		if(true == isActiveByFriend)
		{
			UIUtil.SetActive(buttonEx_FriendDelete, true);
			UIUtil.SetButtonEnable(buttonEx_FriendDelete, isFriend);

			UIUtil.SetActive(buttonEx_SendVersus, true);
			UIUtil.SetButtonEnable(buttonEx_SendVersus, isOnline);
		}
		else
		{
			UIUtil.SetActive(buttonEx_FriendDelete, false);
			UIUtil.SetActive(buttonEx_SendVersus, false);
		}
	}

	/// <summary>
	/// For the local user this returns false before any lookup and leaves the ref flags as the
	/// caller set them. In any other scene, or when no match is found, both flags become false.
	/// </summary>
	bool IsFriendlyUser(SceneType sceneType, int userIndex, ref bool isOnline, ref bool isFriend)
	{
		if(Singleton<UserBase>.Inst.nUserKey == userIndex)
			return false;

		if(SceneType.FriendScene == sceneType)
		{
			FriendData friendData = Singleton<FriendManager>.Inst.GetFriend(FriendType.Accept, userIndex);
			if(null != friendData)
			{
				isFriend = true;
				isOnline = friendData.isOnline;
				return true;	
			}
		}
		else if(SceneType.ClubScene == sceneType)
		{
			Club.User user = Singleton<ClubManager>.Inst.members.Find(userIndex);
			if(null != user)
			{
				isFriend = false;
				isOnline = user.isLogin;
				return true;	
			}
		}
		
		isFriend = false;
		isOnline = false;
		return false;
	}
    #endregion SetUI_Active


    #region EventDelegate
    #region Lineup/Pitcher/Batter/DH
    /// <summary>
    /// The sound plays even when the type is unchanged, but the early return then skips the redraw.
    /// </summary>
    private void OnChange_Lineup(LineupBoxSetInfo.LineupType type)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if(setInfo.lineupType == type)
			return;
			
		setInfo.SetLineupType(type);
		if(setInfo.lineupType == LineupBoxSetInfo.LineupType.Pitcher)
		{
			setInfo.SetSelectType(LineupBoxSetInfo.SelectType.None);
		}
		else
		{
			setInfo.SetSelectType(LineupBoxSetInfo.SelectType.None);
		}
		this.RefreshUI();
	}
	
	/// <summary>
	/// Same pattern as the lineup change: a repeated DH choice plays the sound but does not redraw.
	/// </summary>
	private void OnChange_DH(bool bDHo)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
		if(setInfo.isDH == bDHo)
			return;
			
		setInfo.SetDHType(bDHo);
		this.RefreshUI();
	}

	/// <summary>
	/// SetPlayer updates the selection for uID in setInfo, and SetSelectActive then redraws the
	/// highlights on every row from it.
	/// </summary>
	private void OnClickPlayer(int uID)
	{
		setInfo.SetPlayer(uID);
		uiLineupList.SetSelectActive(setInfo);
	}
    #endregion Lineup/Pitcher/Batter/DH

    #region Roster
    public void OnClickRoster()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		if(null != uiRosterSelectBox)
		{
			SetActiveRosterSelectBox(true);
		}
	}

	public void OnClick_RosterBoxOpen()
	{
		if(null != uiRosterSelectBox)
		{
			SetActiveRosterSelectBox(true);
		}
	}

	/// <summary>
	/// Choosing the roster already shown only closes the box. Any other number reloads everything
	/// through ApplyLineup with the stored user and rank data.
	/// </summary>
	public void OnClick_SelectRoster(int _rosterNo)
	{
		if(null != uiRosterSelectBox)
		{
			uiRosterSelectBox.SetActive(false);
		}
		if(setInfo.rosterNo == _rosterNo)
			return;

		ApplyLineup(_rosterNo, userRosterInfo, userVsRankInfo);
	}

	/// <summary>
	/// The box is re-initialised and re-filled with the current roster number each time it opens,
	/// and the select callback is registered again.
	/// </summary>
	private void SetActiveRosterSelectBox(bool bActive)
	{
		if(null != uiRosterSelectBox)
		{
			uiRosterSelectBox.Init();
			uiRosterSelectBox.Apply(setInfo.rosterNo, userRosterInfo);
			uiRosterSelectBox.onSelectRoster = OnClick_SelectRoster;
			
			uiRosterSelectBox.SetActive(bActive);
		}
	}
	#endregion Roster

	/// <summary>
	/// Rate slots 0 to 6 are assigned in this fixed order, with count as the running index, before
	/// Apply fills them from userVsRank.
	/// </summary>
	private void SetRateRecordInfo(UserVsRankInfo userVsRank)
	{
		int count = 0;
		uiRateRecordsInfo.SetRateRecordType(count++, Versus.eModeRecordType.RankPoint);
		uiRateRecordsInfo.SetRateRecordType(count++, Versus.eModeRecordType.Win);
		uiRateRecordsInfo.SetRateRecordType(count++, Versus.eModeRecordType.Lose);
		uiRateRecordsInfo.SetRateRecordType(count++, Versus.eModeRecordType.Draw);
		uiRateRecordsInfo.SetRateRecordType(count++, Versus.eModeRecordType.Rate);
		uiRateRecordsInfo.SetRateRecordType(count++, Versus.eModeRecordType.MaxSuccessiveCoun);
		uiRateRecordsInfo.SetRateRecordType(count++, Versus.eModeRecordType.PrevRank);

		uiRateRecordsInfo.Apply(userVsRank);
	}


	#region Button
	public void OnClickPitcher()
	{
		OnChange_Lineup(LineupBoxSetInfo.LineupType.Pitcher);
	}

	public void OnClickBatter()
	{
		OnChange_Lineup(LineupBoxSetInfo.LineupType.Batter);
	}

	public void OnClick_DHo()
	{
		OnChange_DH(true);
	}

	public void OnClick_DHx()
	{
		OnChange_DH(false);
	}

	public void OnClickFriendRequest()
	{
	}

	/// <summary> 선수를 친구에서 삭제합니다. </summary>
	public void OnClickFriendDelete()
	{
		// The button is disabled first and stays disabled even when nothing is sent because
		// userRosterInfo is null or invalid.
		UIUtil.SetButtonEnable(buttonEx_FriendDelete, false);
		
		if(null != userRosterInfo && userRosterInfo.isValid)
		{
			Net.GProtocol.OnSend_R_FRIEND_DELETE((byte)userRosterInfo.userDivision, userRosterInfo.userIndex);
		}
	}

	/// <summary> 친구에게 연습시합을 요청합니다. </summary>
	public void OnClickFriendSendVersus()
	{
		// Nothing is sent unless userRosterInfo exists and reports itself valid.
		if(null != userRosterInfo && userRosterInfo.isValid)
		{
			Singleton<DataGlobalProtocol>.Inst.OnSend_R_EXERCISE_INVITE_SEND(userRosterInfo.userIndex, userRosterInfo.userName);
		}
	}
	#endregion Button
	#endregion EventDelegate
	
	#region Static
	/// <summary>
	/// The result may be null, so callers check it before calling ApplyLineup.
	/// </summary>
	static public UserLineupViewBoxUI Open()
	{
		var uiBox = MainUI.ActiveUI<UserLineupViewBoxUI>(UI.UserLineupViewBox, new UIResc("BoxUI/UserLineupViewBoxUI"), true, false);
		if( null != uiBox )
		{
		}
		
		return uiBox;
	}

	/// <summary>
	/// Returns the existing box only if it exists and is active; otherwise it returns null without
	/// opening one.
	/// </summary>
	static public UserLineupViewBoxUI Refresh()
	{
		var box = MainUI.GetUI<UserLineupViewBoxUI>(UI.UserLineupViewBox);
		
		if ( null != box && box.isActive )
			return box;

		return null;
	}
    #endregion
}
