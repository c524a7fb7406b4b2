/*
 * Boss approach phase: starts the follow command and the idle animation. Each frame it checks
 * whether the follow command reports IsFollowing, and once it does, it applies the attack state
 * with the same girl.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates;
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;
using Courage.UI.Game.Characters.Girl;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.States
{
	public class BossEnemyGettingCloserToGirlState : BossEnemyState<BossEnemyGettingCloserToGirlState.ParamsClass, object>
	{
		#region Class Methods

		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);

			Controller.ExecuteFollowGirlCommand(new BossFollowGirlCommand.ParamsClass(Params.Girl,
				Controller.XDistanceToHoldFromGirlWhileFollowing));
			View.PlayIdleAnimation();
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();

			// IsFollowing turns true once the boss x is closer than girl x + hold + 0.2, which is
			// where BossFollowGirlCommand's coefficient passes 0.5.
			if (Controller.BossFollowGirlCommand != null && Controller.BossFollowGirlCommand.IsFollowing)
			{
				Controller.ApplyAttackState(new BossEnemyAttackState.ParamsClass(Params.Girl));
			}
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
