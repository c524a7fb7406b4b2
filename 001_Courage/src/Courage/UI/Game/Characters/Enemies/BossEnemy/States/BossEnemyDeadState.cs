/*
 * Boss dying state. It plays the dying sound through a zero-delay tween instead of inline, then
 * runs the death animation. When that animation finishes while this state still runs, it stops the
 * follow command and raises the controller's OnDie.
 */
using Courage.Sound.SoundManagers.GlobalSoundManager;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using DG.Tweening;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.States
{
	public class BossEnemyDeadState : BossEnemyState<object[], object>
	{
		#region Class Methods

		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);

			DOVirtual.DelayedCall(0f, () => GlobalSoundManager.Instance.BossDying.Play());
			View.PlayDeathAnimation().AsyncToken.AddResponder(OnDeathAnimationFinish);
		}

		private void OnDeathAnimationFinish(SyroLio.Core.StateCommand obj)
		{
			if (IsRunning)
			{
				if (Controller.BossFollowGirlCommand != null)
				{
					Controller.BossFollowGirlCommand.Terminate();
				}
				Controller.OnDie.SafeInvoke(Controller);
			}
		}

		#endregion
	}
}
