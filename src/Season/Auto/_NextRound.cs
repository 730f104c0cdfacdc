/*
 * Auto-play step that asks for the next round on entry when the user has a match play. It then
 * waits for the scene that follows: the season main screen leads to RoundCheck, and a season
 * result or finish screen stops auto-play.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace Season.Auto
{
	public class _NextRound : Base
	{
		public _NextRound() : base(Step.NextRound) { }

		public override void Enter()
		{
			base.Enter();

			if (seasonMgr.GetUserMatchPlay() != null)
			{
				seasonScene.OnNextRound(true);
			}
		}

		public override void Execute()
		{
			base.Execute();

			if (IsScene(SeasonSubScene.Type.SeasonMain))
			{
				player.Next(Step.RoundCheck);
			}

			// This is not an else branch, so both scene checks run on every Execute.
			if (IsScene(SeasonSubScene.Type.SeasonResult) || IsScene(SeasonSubScene.Type.SeasonFinish))
			{
				LOG(911174);	// LAST ROUND
				player.Stop();
			}
		}

		public override void Exit()
		{
			base.Exit();
		}
	}
}
