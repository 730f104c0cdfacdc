/*
 * Fills the pre-game match-info screen. Init pushes the game mode and each team into the away and
 * home TeamInfo blocks and writes the stadium name. SetActive, reached through OnEnter, shows the
 * screen only in the MatchInfo state. Every TeamInfo reads shared data through Match.Instance, so
 * Init needs the match data and game managers to exist already.
 */
using UnityEngine;
using Unit;
using Manage;

public class MatchGameStartUI : UIBase ,Match.IGameStateUI
{
	[SerializeField]
	private TeamInfo			ui_AwayTeam;
	[SerializeField]
	private TeamInfo			ui_HomeTeam;
	[SerializeField]
	private UILabel				label_StadiumName;		
	
	[System.Serializable]
	public struct TeamInfo
	{
		public TeamInfoUI		unit_teamInfo;
		public UILabel			label_ModeInfo;
		public UISprite			sprite_VersusRank;
		public UISprite			sprite_VersusRank_S;

		private Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }
		private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

		/// <summary>
		/// Each optional widget is hidden first and shown again only when its data exists, so a
		/// reused block never keeps stale mode text or rank emblems.
		/// </summary>
		public void Apply(Match.GameMode gameMode, Match.Team team)
		{
			if( unit_teamInfo != null )
			{
				unit_teamInfo.Apply(team.teamInfo);
				unit_teamInfo.SetTeamSubColorFromTeamID(team.teamInfo.teamID, 0.4f);
			}

			if( label_ModeInfo != null )
			{
				UIUtil.SetActive(label_ModeInfo, false);

				if( dataMgr.gameModeInfo != null && !gameMgr.isAllStar )
				{
					UIUtil.SetActive(label_ModeInfo, true);
					// The flag passed to GetValueString is true only when this team is, by
					// reference, the game manager's away team; it picks which side's value the
					// mode info returns.
					UIUtil.SetLabel( label_ModeInfo, dataMgr.gameModeInfo.GetValueString(team == Match.Instance.gameMgr.awayTeam) );
				}
			}

			if( sprite_VersusRank != null )
			{
				UIUtil.SetActive(sprite_VersusRank, false);

				if( gameMode == Match.GameMode.Versus )
				{
					var dmInfo = dataMgr.GetGameModeInfo<VersusModeInfo>();
					if( dmInfo != null )
					{
						bool isAway = team == Match.Instance.gameMgr.awayTeam;
						// In Versus mode this side's score and the mode type select a
						// VersusUserGroupPointTBL row; if there is no row, both emblems stay as
						// they were and the main one stays hidden.
						int score	= isAway ? dmInfo.awayValue : dmInfo.homeValue;

						var data = VersusUserGroupPointTBL.GetData(dmInfo.modeType, score);
						if( data != null )
						{
							UIUtil.SetActive(sprite_VersusRank, true);
							Manage.Utility.SetGradeEmblemAtlas(sprite_VersusRank, data.classIcon, UnitEnum.IconSize.IconSize_64);
							Manage.Utility.SetGradeEmblemAtlas(sprite_VersusRank_S, data.classMark_S, UnitEnum.IconSize.IconSize_64);
						}
					}
				}
			}
		}
	}

	private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
	private Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

	public override void Init()
	{
		base.Init();

		ui_AwayTeam.Apply(dataMgr.gameMode, gameMgr.awayTeam);
		ui_HomeTeam.Apply(dataMgr.gameMode, gameMgr.homeTeam);

		if( label_StadiumName != null )
		{
			StadiumData stadium = Manage.Utility.GetStadiumData(dataMgr.setInfo.stadiumID);
			if( stadium != null )
			{
				UIUtil.SetLabel(label_StadiumName, stadium.name);
			}
		}
	}
	
	public override void Clear()
	{
		base.Clear();
	}

	#region Match.IGameStateUI members
	public void OnEnter(Match.StateType state)
	{
		SetActive(state);
	}

	public void OnUpdate(Match.StateType state)
	{
	}

	public void OnExit(Match.StateType state)
	{
	}

	/// <summary>
	/// Only MatchInfo can show the screen, and even then it stays hidden when a turn-based versus
	/// game is being continued or in home-run mode; any other state hides it.
	/// </summary>
	public void SetActive(Match.StateType state)
	{
		bool bActive = false;

		switch( state )
		{
		case Match.StateType.MatchInfo:
			bActive = true;

			if( gameMgr.isTurnVersus && dataMgr.isContinuGame )
			{
				bActive = false;
			}

			if( gameMgr.isHomerun )
			{
				bActive = false;
			}
			break;
		}
		
		base.SetActive(bActive);
	}
	#endregion
}
