/*
 * A boss animation state that plays nothing and finishes its command as soon as it starts.
 */
namespace Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates
{
	public class BossEnemyHappyWhenGirlDiedAnimationState : BossEnemyAnimationState<object[], object>
	{
		#region Class Methods

		protected override void OnStart(params object[] args)
		{
			base.OnStart(args);

			FinishCommand();
		}

		#endregion
	}
}
