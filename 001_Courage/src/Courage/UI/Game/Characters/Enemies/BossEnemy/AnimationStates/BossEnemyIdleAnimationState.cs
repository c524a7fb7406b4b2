/*
 * Boss idle animation state: on start it runs a PlayAnimationCommand on the state machine for the
 * clip named "Idle" on FbxAnimation.
 */
using SyroLio.UI.Commands;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates
{
	public class BossEnemyIdleAnimationState : BossEnemyAnimationState<object[], object>
	{
		#region Class Methods

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);

			StateMachine.Execute<PlayAnimationCommand>(
				new PlayAnimationCommand.Parameters(FbxAnimation, "Idle", true, true));
		}

		#endregion
	}
}
