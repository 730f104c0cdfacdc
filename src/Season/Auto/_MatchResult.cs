/*
 * Auto-play step for the match result screen. On entry it applies the configured time scale and
 * stops if IsBreak is true. Once the MatchResult scene shows, it moves to NextRound or
 * MatchResultEx according to isNextRound.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Season.Auto
{
	public class _MatchResult : Base
	{
		public _MatchResult() : base(Step.MatchResult) { }

		public override void Enter()
		{
			base.Enter();

			Time.timeScale = player.autoCfg.timeScale;

			if (IsBreak())
			{
				player.Stop();
			}
		}

		public override void Execute()
		{
			base.Execute();

			if (IsScene(SeasonSubScene.Type.MatchResult))
			{
				if (player.autoCfg.isNextRound)
				{
					player.Next(Step.NextRound);
				}
				else
				{
					player.Next(Step.MatchResultEx);
				}
			}
		}

		public override void Exit()
		{
			// Puts speed back to normal so the auto-play time scale does not carry into the next
			// step.
			Time.timeScale = 1f;
			base.Exit();
		}
	}
}
