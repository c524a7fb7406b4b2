/*
 * Boss relax phase: keeps following the girl in idle and raises OnStartWalkingAwayForRelax. After
 * 22 seconds it raises OnWalkedAwayForRelax, stops the follow command and the current animation
 * state, then finishes.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates;
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;
using Courage.UI.Game.Characters.Girl;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.States
{
	public class BossEnemyGoOutAndRelaxState : BossEnemyState<BossEnemyGoOutAndRelaxState.ParamsClass, object>
	{
		#region Class Methods

		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);
			
			// Reuses the follow command still running from the previous state, if there is one.
			Controller.ExecuteFollowGirlCommand(new BossFollowGirlCommand.ParamsClass(Params.Girl,
				Controller.XDistanceToHoldFromGirlWhileFollowing));
			View.PlayIdleAnimation();
			Controller.OnStartWalkingAwayForRelax.SafeInvoke(Controller);
			DOVirtual.DelayedCall(22f, () =>
			{
				// Skips all of this if the state was left during the 22 s wait, so the follow
				// command and animation of a later state are not stopped.
				if (!IsRunning)
				{
					return;
				}
				Controller.OnWalkedAwayForRelax.SafeInvoke(Controller);
				if (Controller.BossFollowGirlCommand != null)
				{
					Controller.BossFollowGirlCommand.Terminate();
				}
				if (View.AnimationStateMachine.State != null)
				{
					View.AnimationStateMachine.State.Terminate();
				}
				FinishCommand();
			});
		}

		#endregion

		#region Nested Classes

		public class ParamsClass
		{
			#region Fields

			public readonly Courage.UI.Game.Characters.Girl.GirlController Girl;

			#endregion

			#region Constructors

			public ParamsClass(Courage.UI.Game.Characters.Girl.GirlController girl)
			{
				Girl = girl;
			}

			#endregion
		}

		#endregion
	}
}
