/*
 * Boss reaction to the girl's death. It keeps following her and plays the happy animation then
 * idle if she is dead, or just idle otherwise. The state command finishes at start, while those
 * animations go on running on the view.
 */
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;
using Courage.UI.Game.Characters.Girl;
using SyroLio.Core;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.States
{
	public class BossEnemyHappyWhenGirlDiedState : BossEnemyState<BossEnemyHappyWhenGirlDiedState.ParamsClass, object>
	{
		#region Class Methods

		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);

			Controller.ExecuteFollowGirlCommand(new BossFollowGirlCommand.ParamsClass(Params.Girl,
				Controller.XDistanceToHoldFromGirlWhileFollowing));
			// Idle is chained on the happy animation's token, and that animation state finishes
			// itself on start.
			if (Params.Girl.IsDead)
			{
				View.PlayHappyWhenGirlDiedAnimation().AsyncToken
					.AddResponder(command => { View.PlayIdleAnimation(); });
			}
			else
			{
				View.PlayIdleAnimation();
			}
		}

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);

			FinishCommand();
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
