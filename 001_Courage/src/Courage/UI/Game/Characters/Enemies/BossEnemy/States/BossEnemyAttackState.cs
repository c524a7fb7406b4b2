/*
 * Boss fight phase. On awake it plays idle, starts following the girl and starts the attack loop.
 * It also refills partly damaged weak points, shows them with staggered delays and listens for the
 * deaths of the girl and of the weak points. Girl death switches to the happy state, all weak
 * points dead switches to the dead state, and one third of them dying (integer division) switches
 * to the relax state. Releasing resources removes every listener and hides the weak points.
 */
using System;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;
using Courage.UI.Game.Characters.Enemies.WeakPoint;
using Courage.UI.Game.Characters.Girl;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy.States
{
	public class BossEnemyAttackState : BossEnemyState<BossEnemyAttackState.ParamsClass, object>
	{
		#region Fields

		private const int kTimesForBossRespawning = 3;
		private BossAttackGirlCommand _bossAttackGirlCommand;

		private int _diedWakePointsCount;

		#endregion

		#region Class Methods

		protected override void OnAwake(params object[] args)
		{
			base.OnAwake(args);
			
			View.PlayIdleAnimation();
			Controller.ExecuteFollowGirlCommand(new BossFollowGirlCommand.ParamsClass(Params.Girl,
				Controller.XDistanceToHoldFromGirlWhileFollowing));
			_bossAttackGirlCommand = Controller.ExecuteAttackGirlCommand(Params.Girl);
			_bossAttackGirlCommand.OnAttackAnimationFinish += OnAttackAnimationFinished;

			Params.Girl.OnDie += OnGirlDied;
			foreach (WeakPointController weakPoint in Controller.WeakPoints)
			{
				// Only weak points that are alive and below max are refilled; dead ones stay dead.
				if (weakPoint.Health > 0 && !Mathf.Approximately(weakPoint.Health, weakPoint.MaxHealth))
				{
					weakPoint.ReviveHealth();
				}

				// A random 0–1.5 s delay staggers the show animations.
				DOVirtual.DelayedCall(UnityEngine.Random.Range(0f, 1.5f), weakPoint.PlayShowAnim);
				weakPoint.OnDie += OnWeakPointDied;
			}

			Controller.OnAttackStateApplied_Event.SafeInvoke(Controller);
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			_bossAttackGirlCommand.OnAttackAnimationFinish -= OnAttackAnimationFinished;
			Params.Girl.OnDie -= OnGirlDied;
			foreach (WeakPointController weakPoint in Controller.WeakPoints)
			{
				weakPoint.PlayHideAnim();
				weakPoint.OnDie -= OnWeakPointDied;
			}
		}

		private void OnAttackAnimationFinished()
		{
			View.PlayIdleAnimation(); 
		}

		private void OnGirlDied(GirlController obj)
		{
			Controller.ApplyHappyWhenGirlDiedState(obj);
		}

		private void OnWeakPointDied(WeakPointController senderWeakPoint)
		{
			_diedWakePointsCount++;
			
			// Check dead state transition.
			bool isAlive = false;
			foreach (WeakPointController weakPoint in Controller.WeakPoints)
			{
				if (!weakPoint.IsDead)
				{
					isAlive = true;
				}
			}

			if (!isAlive)
			{
				Controller.ApplyDeadState();
				// Returning here keeps the relax check from also firing on the last death.
				return;
			}

			// Check relax state transition.
			if (_diedWakePointsCount == Controller.WeakPoints.Count/kTimesForBossRespawning)
			{
				// Reached when deaths in this state equal WeakPoints.Count / 3 by integer
				// division; e.g. 6 weak points give 2. With fewer than 3 weak points the target is
				// 0, and the count never matches it after an increment.
				Controller.ApplyGoOutAndRelaxStateState(Params.Girl);
			}
		}

		#endregion

		#region Nested Classes

		public class ParamsClass
		{
			#region Fields

			public readonly GirlController Girl;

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
