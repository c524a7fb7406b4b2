/*
 * Runs the boss attack loop as a command. Each cycle waits a random delay taken from the model's
 * range and signals charging half a second before the hit. It then plays the attack animation,
 * sends damage to the girl and schedules the next cycle. Every delayed callback checks IsRunning,
 * so finishing the command stops the loop.
 */
using System;
using DG.Tweening;
using SyroLio.Core;
using SyroLio.UI.Behaviours;
using SyroLio.UI.Commands;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.Commands
{
	public class BossAttackGirlCommand : BossEnemyCommand<BossAttackGirlCommand.ParamsClass, object>
	{
		#region Events

		public event Action OnAttackAnimationFinish;

		#endregion

		#region Properties

		protected virtual float SendingDamageDelay => 0f;

		#endregion

		#region Class Methods

		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);

			DelayedAttack();
		}

		protected void DelayedAttack()
		{
			float delay = UnityEngine.Random.Range(Model.AttackSpeedRandFrom, Model.AttackSpeedRandTo);
			// E.g. a delay of 2.0 starts charging at 1.5 s, while a delay of 0.3 clamps to
			// charging at once.
			DOVirtual.DelayedCall(Mathf.Max(0f, delay - 0.5f), () =>
			{
				if (IsRunning)
				{
					Controller.OnAttackCharging_Event.SafeInvoke(Controller);
					View.PlayChargingForAttackAnimation();
				}
			});
			DOVirtual.DelayedCall(delay, () =>
			{
				if (IsRunning)
				{
					View.PlayAttackAnimation().AsyncToken.AddResponder(OnAttackAnimationFinished);
					CreateAndSendDamage();
					DelayedAttack();
				}
			});
		}

		protected virtual void CreateAndSendDamage()
		{
			// SendingDamageDelay is 0 here; subclasses can override it so damage lands later than
			// the start of the animation.
			DOVirtual.DelayedCall(SendingDamageDelay, () =>
			{
				if (IsRunning)
				{
					Controller.OnAttackInitiated_Event.SafeInvoke(Controller);
					Params.Girl.RecieveDamage(Model.DamageToGirl, Controller);
				}
			});
		}

		private void OnAttackAnimationFinished(StateCommand obj)
		{
			OnAttackAnimationFinish.SafeInvoke();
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
