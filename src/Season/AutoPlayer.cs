/*
 * Drives a season auto-play run as a singleton state machine over the step classes. Play resets
 * the count and enters Entry; from then on each step calls Next or Stop. Update runs the current
 * step either at once or after the configured delay. curPlayCount grows only through Start, and
 * every UI notice goes through the optional IControl, which is null-checked before each call.
 */
using UnityEngine;


namespace Season
{
	public class AutoPlayer : Singleton<AutoPlayer>
	{
		public TStateManager<Season.Auto.Step> stepMgr { get; private set; }
		public Auto.Config autoCfg { get; private set; }
		public Auto.IControl autoCtrl { get; private set; }
		public Auto.Step autoStep { get { return stepMgr.currentState; } }
		/// <summary>
		/// Stop sets the step to None, which is the value both isPlaying and Update test.
		/// </summary>
		public bool isPlaying { get { return (autoStep == Auto.Step.None) ? false : true; } }
		public ExpireTimer delayTimer;
		/// <summary>
		/// delayTicks is in milliseconds, and one millisecond is 10,000 TimeSpan ticks.
		/// </summary>
		public System.TimeSpan delayTick { get { return new System.TimeSpan(autoCfg.delayTicks * 10000); } }
		public int curPlayCount { get; private set; }
		public int maxPlayCount { get { return autoCfg.maxPlayCount; } }

		

		/// <summary>
		/// Registers one step instance per Step value; these instances are reused by every later
		/// run.
		/// </summary>
		public AutoPlayer()
		{
			autoCfg = new Auto.Config();

			stepMgr = new TStateManager<Auto.Step>();
			stepMgr.Add(Auto.Step.Entry,			new Auto._Entry());
			stepMgr.Add(Auto.Step.RoundCheck,		new Auto._RoundCheck());
			stepMgr.Add(Auto.Step.MatchCheck,		new Auto._MatchCheck());
			stepMgr.Add(Auto.Step.MatchStart,		new Auto._MatchStart());
			stepMgr.Add(Auto.Step.MatchDoing,		new Auto._MatchDoing());
			stepMgr.Add(Auto.Step.MatchResult,		new Auto._MatchResult());
			stepMgr.Add(Auto.Step.MatchResultEx,	new Auto._MatchResultEx());
			stepMgr.Add(Auto.Step.NextRound,		new Auto._NextRound());
			stepMgr.Add(Auto.Step.Recharter,		new Auto._Recharter());
		}
		
		public void Play(Auto.Config cfg, Auto.IControl ctrl)
		{
			GameSetting.IsAutoPlaying = true;
			delayTimer.Active(delayTick);
			
			autoCfg = cfg;
			autoCtrl = ctrl;
			curPlayCount = 0;
			
			if(autoCtrl != null)
			{
				// Hands Break to the UI as its stop callback.
				autoCtrl.OnActiveUI(curPlayCount, maxPlayCount, Break);
			}
			
			stepMgr.ChangeState(Season.Auto.Step.Entry, false);
		}
		
		public void Start()
		{
			curPlayCount++;
			
			if(autoCtrl != null)
			{
				autoCtrl.OnRefreshUI(curPlayCount, maxPlayCount);
			}
		}
		
		public void Break()
		{
			LOG(autoStep, Manage.Utility.GetString(911210) );
			Stop();
		}
		
		public void Stop()
		{
			GameSetting.IsAutoPlaying = false;
			stepMgr.ChangeState(Season.Auto.Step.None, false);
			
			if(autoCtrl != null)
			{
				autoCtrl.OnBreakUI();
			}
		}
		
		/// <summary>
		/// Re-arms the delay only when the transition succeeded, so a new delayed step waits a full
		/// delay before it first runs.
		/// </summary>
		public void Next(Auto.Step step)
		{
			if(stepMgr.ChangeState(step, false))
			{
				delayTimer.Active(delayTick);
			}
		}
		
		public void LOG(Auto.Step step, string logInfo)
		{
			if(autoCtrl != null)
			{
				autoCtrl.OnLOG(step, logInfo);
			}
		}
		
		/// <summary>
		/// After running a step it always re-arms the timer, so a delayed step runs at most once
		/// per delay period.
		/// </summary>
		public void Update()
		{
			if(autoStep != Auto.Step.None)
			{
				if(delayTimer.isExpire || IsNonDelay(autoStep))
				{
					stepMgr.Update();
					delayTimer.Active(delayTick);
				}
			}
		}
		
		/// <summary>
		/// Steps that only poll for a scene, or act in Enter, skip the wait; any step not listed
		/// here, such as MatchStart, runs only when the timer expires.
		/// </summary>
		private bool IsNonDelay(Auto.Step step)
		{
			switch(step)
			{
				case Auto.Step.Entry:				// 첫번째 Step은 딜레이 시간을 없앰
				case Auto.Step.RoundCheck:			// 바로 다음 Step으로 넘어가도 됨
				case Auto.Step.MatchCheck:			// 바로 다음 Step으로 넘어가도 됨
				case Auto.Step.MatchDoing:			// 바로 다음 Step으로 넘어가도 됨
				case Auto.Step.MatchResult:			// 바로 다음 Step으로 넘어가도 됨
				case Auto.Step.Recharter:			// 딜레이 없이 바로 재계약창이 보일 수 있게 함
					return true;
				default:
					return false;
			}
		}
	}
}
