/*
 * Auto-play step that pages through the match result screen. On entry it starts a delay timer of
 * resultViewTime. Each Execute then either moves to NextRound or calls OnNextPage, holding on the
 * first page until the timer expires.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Season.Auto
{
	public class _MatchResultEx : Base
	{
		private ExpireTimer					delayTimer = new ExpireTimer();

		public _MatchResultEx() : base(Step.MatchResultEx) { }

		public override void Enter()
		{
			base.Enter();

			Time.timeScale = player.autoCfg.timeScale;

			if (!IsScene(SeasonSubScene.Type.MatchResult))
			{
				player.Next(Step.NextRound);
			}

			delayTimer.Active(player.autoCfg.resultViewTime);
		}

		public override void Execute()
		{
			base.Execute();

			SeasonMatchResultScene scene = seasonSceneMgr.currentObject as SeasonMatchResultScene;
			// Jumps to NextRound when the current scene is not a match result scene, when
			// isNextRound is set, or when the last page has been reached.
			if (scene == null || player.autoCfg.isNextRound || scene.resultPage == SeasonMatchResultScene.ResultPage.Finish)
			{
				player.Next(Step.NextRound);
			}
			else
			{
				// Only the first page waits for the delay; every later page advances on each
				// Execute.
				if ( scene.resultPage == SeasonMatchResultScene.ResultPage.First )
				{
					if (delayTimer.isExpire == false)
					{
						return;
					}
				}
				scene.OnNextPage();
			}
		}

		public override void Exit()
		{
			Time.timeScale = 1f;
			base.Exit();
		}
	}
}
