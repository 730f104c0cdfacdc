/*
 * Runs the season auto-play as a chain of steps, each a state whose Enter, Execute and Exit are
 * driven by AutoPlayer's state manager. A step moves on by calling player.Next or ends the run
 * with player.Stop. The usual path runs Entry, then RoundCheck, then MatchCheck, then MatchStart,
 * then MatchDoing, then on to MatchResult once the result scene appears. When contracts have
 * ended, MatchCheck detours through Recharter first. Steps share state only through the
 * AutoPlayer.Inst config and counters, the SeasonManager singleton and the current SeasonScene.
 */
using UnityEngine;


namespace Season.Auto
{
	[System.Serializable]
	public class Config
	{
		public SeasonSeries		seriesType;

		public bool				matchResult;
		public bool				playQuick;

		/// <summary>
		/// Upper bound on matches per run. IsBreak stops once curPlayCount passes it, or once it is
		/// reached on the result scene when matchResult is set.
		/// </summary>
		public int				maxPlayCount = 2;

		public Match.PlayType	playType = Match.PlayType.Simul;
		public int				playRoster = Roster.defRosterNo;
		/// <summary>
		/// Pause between delayed step updates in milliseconds: AutoPlayer turns 500 into a TimeSpan
		/// of 5,000,000 ticks, half a second.
		/// </summary>
		public long				delayTicks = 500;
		/// <summary>
		/// Put into Time.timeScale by the MatchStart step on Enter and reset to 1 on its Exit.
		/// </summary>
		public float			timeScale = 3.0f;
		public float			resultViewTime = 2.0f;

		public bool				isNextRound = true;
		/// <summary>
		/// When true, a pending home-run derby or all-star game in the season makes IsBreak stop
		/// the run. MatchStart only fills missing team IDs when this flag and isPlayAllStar are
		/// both false.
		/// </summary>
		public bool				isPlayHRDerby = true;
		public bool				isPlayAllStar = true;
	}

	/// <summary>
	/// Shared base for all steps: holds the step's enum value and exposes the singletons and config
	/// that every step reads.
	/// </summary>
	public class Base : IState
	{
		protected Step step { get; private set; }
		protected AutoPlayer player { get { return AutoPlayer.Inst; } }
		protected SeasonManager seasonMgr { get { return SeasonManager.Inst; } }
		/// <summary>
		/// Null when the current app scene is not a SeasonScene; the two properties below then pass
		/// on null too.
		/// </summary>
		protected SeasonScene seasonScene { get { return AppScene.scene as SeasonScene; } }
		protected SeasonSceneManager seasonSceneMgr
		{
			get { return (null == seasonScene) ? null : seasonScene.sceneMgr; }
		}
		protected SeasonSceneProtocol seasonSceneProtocol
		{
			get { return (null == seasonScene) ? null : seasonScene.sceneProtocol; }
		}

		// cfg
		protected Match.PlayType selPlayType { get { return player.autoCfg.playType; } }
		protected bool selPlayQuick { get { return player.autoCfg.playQuick; } }
		protected int selPlayRoster { get { return player.autoCfg.playRoster; } }

		public Base(Step step)
		{
			this.step = step;
		}

		public virtual void Enter()
		{
			Debug.LogFormat("[{0}] step enter.!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", step ); 

		}

		public virtual void Execute()
		{

		}

		public virtual void Exit()
		{
			Debug.LogFormat("[{0}] step exit.!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!", step ); 

		}

		public void LOG(string logInfo)
		{
			player.LOG(step, logInfo);
		}

		public void LOG(int logStringID)
		{
			LOG(Manage.Utility.GetString(logStringID) );
		}
		
		/// <summary>
		/// Returns true without a transition if the target sub-scene is already current, false if
		/// there is no season scene or manager, and otherwise whatever ChangeState returns.
		/// </summary>
		public bool GoScene(SeasonSubScene.Type type)
		{
			if (seasonScene == null)
				return false;
			if (seasonScene.sceneMgr == null)
				return false;
			if(seasonScene.sceneMgr.IsState(type) )
			{
				return true;
			}
			return seasonScene.sceneMgr.ChangeState(type, false);
		}

		/// <summary>
		/// Steps poll this in Execute to wait until the sub-scene they need is showing; it is false
		/// whenever the season scene or its manager is missing.
		/// </summary>
		public bool IsScene(SeasonSubScene.Type type)
		{
			if (seasonScene == null)
				return false;
			if (seasonScene.sceneMgr == null)
				return false;
			if(seasonScene.sceneMgr.IsState(type) == false)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Checks the stop conditions in order and logs the first one met. With maxPlayCount 2, a
		/// curPlayCount of 3 stops at the count check. With matchResult set, a count of 2 on the
		/// MatchResult sub-scene also stops.
		/// </summary>
		public bool IsBreak()
		{
			if(player.autoCfg.isPlayHRDerby && seasonMgr.isPlayHRDerby)
			{
				LOG(911164);
				return true;
			}

			if(player.autoCfg.isPlayAllStar && seasonMgr.isPlayAllStar)
			{
				LOG(911804);
				return true;
			}

			// Stops once the season's series value has moved above the configured one.
			if(player.autoCfg.seriesType < seasonMgr.seriesType)
			{
				LOG(911165);
				return true;
			}
			
			if(player.maxPlayCount < player.curPlayCount)
			{
				LOG(911166);
				return true;
			}
			
			if(player.autoCfg.matchResult &&
			   player.maxPlayCount == player.curPlayCount &&
			   seasonSceneMgr.currentState == SeasonSubScene.Type.MatchResult)
			{
				LOG(911166);
				return true;
			}
			
			return false;
		}
	}

	public class _Entry : Base
	{
		public _Entry() : base(Step.Entry)
		{
		}

		public override void Enter()
		{
			base.Enter();

			// A run only starts from a valid season; otherwise it stops before any round is
			// checked.
			if(IsValidToAutoPlay())
			{
				player.Next(Step.RoundCheck);
			}
			else
			{
				player.Stop();
			}
		}

		public override void Execute()
		{
			base.Execute();
		}

		public override void Exit()
		{
			base.Exit();
		}

		private bool IsValidToAutoPlay()
		{
			if(seasonMgr.isValid == false)
			{
				LOG(911167);
				return false;
			}

			return true;
		}
	}

	public class _RoundCheck : Base
	{
		public _RoundCheck() : base(Step.RoundCheck)
		{
		}
		
		public override void Enter()
		{
			base.Enter();
			
			// player.Start increments curPlayCount before IsBreak runs, so the count check already
			// includes the match about to be played.
			if(OnStartOneCycle())
			{
				player.Start();
			}
			
			if(IsBreak())
			{
				player.Stop();
			}
		}
		
		public override void Execute()
		{
			base.Execute();
			
			// Waits for the SeasonMain sub-scene before choosing the next step. RoundCheck is a
			// no-delay step, so this runs on every update.
			if(IsScene(SeasonSubScene.Type.SeasonMain))
			{
				player.Next(OnRoundStart());
			}
		}
		
		public override void Exit()
		{
			base.Exit();
		}
		
		private bool OnStartOneCycle()
		{
			// 경기 중일 때 경기없음이면 자동진행 첫 Cycle 시작
			if(seasonMgr.seasonInfo.isMatchWaiting && seasonMgr.GetUserMatchPlay() != null)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Waiting with a user match goes to MatchCheck. Waiting without one marks the match
		/// finished, switches to the MatchFinish sub-scene and goes to NextRound. Not waiting sends
		/// the on-game load request and goes straight to MatchDoing.
		/// </summary>
		private Season.Auto.Step OnRoundStart()
		{
			if(seasonMgr.seasonInfo.isMatchWaiting)
			{
				if(seasonMgr.GetUserMatchPlay() != null)
				{
					return Step.MatchCheck;
				}

				seasonMgr.OnStatus(SeasonStatus.MatchFinish);
				seasonSceneMgr.ChangeState(SeasonSubScene.Type.MatchFinish, false);
				
				return Step.NextRound;
			}
			else
			{
			// 라이브 경기 바로 연결하기때문에 경기준비씬 필요없음...
				seasonSceneProtocol.OnSend_R_SEASON_ONGAME_LOAD();
				return Step.MatchDoing;
			}
		}
	}
	
	public class _MatchCheck : Base
	{
		public _MatchCheck() : base(Step.MatchCheck)
		{
		}
		
		public override void Enter()
		{
			base.Enter();
		}
		
		public override void Execute()
		{
			base.Execute();
			
			if(IsScene(SeasonSubScene.Type.SeasonMain))
			{
				Step nextStep = OnChecking();
				if(nextStep == Step.None) player.Stop();
				else player.Next(nextStep);
			}
		}
		
		public override void Exit()
		{
			base.Exit();
		}
	
		/// <summary>
		/// Returns None to stop the run when a quick simulation has no quick ticket, or when the
		/// roster has a discarded player. Contract-ended players send the run to Recharter first;
		/// otherwise it proceeds to MatchStart. The ticket check applies only to simulation play
		/// with playQuick set.
		/// </summary>
		private Season.Auto.Step OnChecking()
		{
			if (selPlayType == Match.PlayType.Simul)
			{
				if (selPlayQuick)
				{
					if (0 >= Manage.Utility.GetMyItemCount(ITEM_EFFECT_CATEGORY.QuickTicket))
					{
						LOG(911168);
						return Step.None;
					}
				}
			}

			if(Manage.Utility.IsExistsDiscardedPlayer(selPlayRoster))
			{
				LOG(911170);
				return Step.None;
			}

			if(Manage.Utility.IsExistsContractEndPlayer(selPlayRoster))
			{
			 	return Step.Recharter;
			}

			return Step.MatchStart;
		}
	}

	/// <summary>
	/// Renews ended contracts on the selected roster, then returns to MatchCheck so the roster is
	/// checked again.
	/// </summary>
	public class _Recharter : Base
	{
		public _Recharter() : base(Step.Recharter)
		{
		}
		
		public override void Enter()
		{
			base.Enter();
			
			if(OnSendRecharter() == false)	// 재계약 대상자가 없을경우 
			{
				LOG(911171);
				player.Stop();
				return;
			}
				
		}
		
		public override void Execute()
		{
			base.Execute();

			if (WaitingUI.main != null &&							// 서버에 보내고 WatingUI가 표시됨
				WaitingUI.main.isActive == false)					// (UI가 사라짐)==(응답이 옴) 때까지 대기후 재계약대상자가 없을경우 다음단계로
			{
				// If any contract-ended player still remains after the response, the run stops
				// instead of looping back to MatchCheck.
				if(Manage.Utility.IsExistsContractEndPlayer(seasonMgr.playRoster))
				{
					LOG(911172);
					player.Stop();
				}
				else
				{
					player.Next(Step.MatchCheck);		// 기존 페이즈로 다시 돌아감
				} 
			}
		}
		
		public override void Exit()
		{
			base.Exit();
		}
		
		/// <summary>
		/// Succeeds only when GetRecharterPlayerList returns true and the total cost is zero; it
		/// then sends every listed player's uniqueID in a single request. A positive cost or a
		/// false result makes Enter stop the run.
		/// </summary>
		private bool OnSendRecharter()
		{
			int totalRechargeCost = 0;
			System.Collections.Generic.List<PlayerBase> rechargerPlayerList = null;
			if(Manage.Utility.GetRecharterPlayerList(selPlayRoster, 10, out rechargerPlayerList, out totalRechargeCost))
			{

				if(totalRechargeCost > 0)
				{
					return false;
				}

				var selectedPlayerIDList = new System.Collections.Generic.List<int>(rechargerPlayerList.Count);
				
				foreach(PlayerBase tempPlayer in rechargerPlayerList)
				{
					selectedPlayerIDList.Add(tempPlayer.uniqueID);
				}

				seasonScene.OnSendPlayerRecharter(selectedPlayerIDList);
				return true;
			}

			return false;
		}
	}

	public class _MatchStart : Base
	{
		public _MatchStart() : base(Step.MatchStart)
		{
		}
		
		public override void Enter()
		{
			base.Enter();
			
			// Speeds up play for this step only; Exit resets timeScale to 1.
			Time.timeScale = player.autoCfg.timeScale;
		}
		
		public override void Execute()
		{
			base.Execute();
			
			if(IsScene(SeasonSubScene.Type.SeasonMain))
			{
				var nextStep = OnMatchStart();
				if(nextStep == Step.None) player.Stop();
				else player.Next(nextStep);
			}
		}
		
		public override void Exit()
		{
			Time.timeScale = 1.0f;
			
			base.Exit();
		}
		
		/// <summary>
		/// Copies the configured play type, quick flag and module type into the match data and
		/// picks a quick ticket. It then sends either the pennant-race or the postseason
		/// match-start request and moves to MatchDoing.
		/// </summary>
		private Step OnMatchStart()
		{
			seasonMgr.matchDataMgr.SetPlayType(selPlayType);
			seasonMgr.matchDataMgr.SetPlayQuick(selPlayQuick);
			seasonMgr.matchDataMgr.SetModuleType(Utility.GetModuleType(selPlayType));
			
			// Stays 0 unless this is a quick simulation and a ticket is owned; then the first
			// owned ticket's unique ID is sent.
			int selQuickItemID = 0;
			if(selPlayType == Match.PlayType.Simul && selPlayQuick)
			{
				System.Collections.Generic.List<ItemData> itemDatas = Manage.Utility.GetMyItemList(ITEM_EFFECT_CATEGORY.QuickTicket);
				if(itemDatas.Count > 0)
				{
					selQuickItemID = itemDatas[0].nUniqueID;
				}
				else
				{
					LOG(911068);
				}
			}

			if (seasonMgr.isPennantRace)
			{
				// ApplyMatchStart fills the team IDs only when derby and all-star play are both
				// off and either ID is still zero.
				if (!player.autoCfg.isPlayHRDerby && !player.autoCfg.isPlayAllStar)
				{
					if (seasonMgr.matchDataMgr.homeTeamID == 0 || seasonMgr.matchDataMgr.awayTeamID == 0)
					{
						seasonMgr.ApplyMatchStart();
					}
				}

				seasonScene.sceneProtocol.OnSend_R_SEASON_MATCHSTART(seasonMgr.matchDataMgr.homeTeamID, seasonMgr.matchDataMgr.awayTeamID, 
				                                                     seasonMgr.matchDataMgr.playRoster, seasonMgr.matchDataMgr.playType, Match.PlayStyle.All, 0, selQuickItemID);
			}
			else
			{
				seasonScene.sceneProtocol.OnSend_R_SEASON_POSTSEASON_MATCHSTART(seasonMgr.matchDataMgr.homeTeamID, seasonMgr.matchDataMgr.awayTeamID, 
				                                                                seasonMgr.matchDataMgr.playRoster, seasonMgr.matchDataMgr.playType, Match.PlayStyle.All, 0, selQuickItemID);
			}

			return Step.MatchDoing;
		}
	}

	public class _MatchDoing : Base
	{
		public _MatchDoing() : base(Step.MatchDoing)
		{
		}
		
		public override void Enter()
		{
			base.Enter();
		}
		
		public override void Execute()
		{
			base.Execute();
			
			// Checked every update, since MatchDoing has no delay, until the match ends on the
			// MatchResult sub-scene.
			if(IsScene(SeasonSubScene.Type.MatchResult))
			{
				player.Next(Step.MatchResult);
			}
		}
		
		public override void Exit()
		{
			base.Exit();
		}
	}
}
