/*
 * A girl command that makes her hop over boss attacks. Starting it subscribes to finger input and
 * to notices of a new boss on the map. The current boss's attack events queue that boss unless the
 * finger is held down, and DodgeAttack consumes a queued entry, plays the jump clip and tweens a Y
 * offset up to 0.35 and back to 0. OnUpdate moves the girl by each change in that offset and the
 * camera mount by the opposite change. FinishCommandOnJumpFinished ends the command at once or
 * after the landing.
 */
using System;
using System.Collections.Generic;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy;
using DG.Tweening;
using UnityEngine;

namespace Courage.UI.Game.Characters.Girl.Commands
{
	public class GirlDodgeBossAttacksCommand : GirlCommand<object[], object>
	{
		public event Action OnJumpAnimationFinish;

		float _jumpHeight = 0.35F;
		float _jumpAnimationLength = 0.4F;
		float _landAnimationLength = 0.45F;

		BossEnemyController _bossTarget;
		List<EnemyController> _enemyBosesToDodgeAttacks;

		bool _finishCommandIfJumpFinished;

		/// <summary>
		/// _yOffset is written by the tweens, and _yOffsetPrevApplied holds what has already been
		/// added, so only the difference moves the transform; for example, offsets of 0.1 then 0.25
		/// add 0.15.
		/// </summary>
		float _yOffset;
		float _yOffsetPrevApplied;

		bool _isFlashlightOn;

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			_enemyBosesToDodgeAttacks = new List<EnemyController>();

			Controller.InputController.OnFingerDown += OnIControllerFingerDown;
			Controller.OnNotifiedWithNewBossOnMap_Event += OnNotifiedWithNewBossOnMap_Handler;
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			UnsubscribeFromEvents();
		}

		void UnsubscribeFromEvents()
		{
			Controller.InputController.OnFingerDown -= OnIControllerFingerDown;
			Controller.OnNotifiedWithNewBossOnMap_Event -= OnNotifiedWithNewBossOnMap_Handler;

			UnsubscribeFromBoss();
			_bossTarget = null;
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();

			// NOTE: Смещаем Y, чтобы создать эффект отклонения от обычного движения
			transform.position += Vector3.up * (_yOffset - _yOffsetPrevApplied);

			if (View.PositionTweener != null && View.PositionTweener.IsPlaying())
			{
				// While a jump tween runs, the girl also drifts along the walking vector at 0.2 of
				// its length per second.
				transform.position += Controller.WalkingVector * 0.2F * Time.deltaTime;
			}

			Controller.View.CameraMount.position += Vector3.down * (_yOffset - _yOffsetPrevApplied);

			_yOffsetPrevApplied = _yOffset;
		}

		/// <summary>
		/// Unsubscribes from the previous boss first, so switching bosses never leaves two bosses'
		/// events feeding the queue.
		/// </summary>
		public void SetBossToDodgeAttacks(BossEnemyController boss)
		{
			UnsubscribeFromBoss();

			_bossTarget = boss;

			_bossTarget.OnAttackInitiated_Event += OnBossAttackInitiated_Handler;
			_bossTarget.OnDie += OnBossDie_Handler;
		}

		void UnsubscribeFromBoss()
		{
			if (_bossTarget == null)
			{
				return;
			}

			_bossTarget.OnDie -= OnBossDie_Handler;
			_bossTarget.OnAttackInitiated_Event -= OnBossAttackInitiated_Handler;
		}

		/// <summary>
		/// Returns false for a boss whose attack is queued and not yet dodged.
		/// </summary>
		public bool IsCanApplyDamageForBoss(EnemyController boss)
		{
			return !_enemyBosesToDodgeAttacks.Contains(boss);
		}

		/// <summary>
		/// Does nothing for null or for a boss that is not queued; otherwise it removes one entry
		/// and jumps.
		/// </summary>
		public void DodgeAttack(EnemyController initiatorEnemy)
		{
			if (initiatorEnemy != null && _enemyBosesToDodgeAttacks.Contains(initiatorEnemy))
			{
				_enemyBosesToDodgeAttacks.Remove(initiatorEnemy);

				PlayDodgeAnimation();
			}
		}

		void PlayDodgeAnimation()
		{
			View.PlayJumpAnimation().AsyncToken.AddResponder(new SyroLio.Core.Responder<SyroLio.Core.StateCommand>(OnJumpAnimationFinished));

			PlayJumpByPositionAnimation(_jumpAnimationLength, _landAnimationLength);
		}

		/// <summary>
		/// The offset rises from its current value to 0.35 over 0.4 s with OutQuad, then falls to 0
		/// over 0.45 s with InQuad. Killing a running tween makes a second dodge in mid-air rise
		/// from where she is.
		/// </summary>
		void PlayJumpByPositionAnimation(float jumpAnimationLength, float landAnimationLength)
		{
			if (View.PositionTweener != null && View.PositionTweener.IsPlaying())
			{
				View.PositionTweener.Kill();
			}

			View.PositionTweener = DOTween.To(() => _yOffset, x => _yOffset = x, _jumpHeight, jumpAnimationLength)
				.SetEase(Ease.OutQuad)
				.OnComplete(() =>
				{
					View.PositionTweener = DOTween.To(() => _yOffset, x => _yOffset = x, 0.0F, landAnimationLength)
						.SetEase(Ease.InQuad)
						.OnComplete(() =>
						{
							if (_finishCommandIfJumpFinished)
							{
								FinishCommand(true);
							}
						});
				});
		}

		/// <summary>
		/// With no jump running, the command finishes now. Otherwise it unsubscribes so that no
		/// further attacks are queued, and the landing leg's completion finishes it.
		/// </summary>
		public void FinishCommandOnJumpFinished()
		{
			if (View.PositionTweener == null || !View.PositionTweener.IsPlaying())
			{
				FinishCommand(true);
			}
			else
			{
				UnsubscribeFromEvents();
				_finishCommandIfJumpFinished = true;
			}
		}

		void OnNotifiedWithNewBossOnMap_Handler(BossEnemyController boss)
		{
			SetBossToDodgeAttacks(boss);
		}

		void OnBossDie_Handler(EnemyController boss)
		{
			UnsubscribeFromBoss();
			_bossTarget = null;
		}

		/// <summary>
		/// Attacks are queued only while the finger is up, and a boss already in the queue is not
		/// added twice.
		/// </summary>
		void OnBossAttackInitiated_Handler(BossEnemyController boss)
		{
			if (!_isFlashlightOn)
			{
				if (!_enemyBosesToDodgeAttacks.Contains(boss))
				{
					_enemyBosesToDodgeAttacks.Add(boss);
				}
			}
		}

		void OnIControllerFingerDown(bool isDown, Vector3 lastDownPoint)
		{
			_isFlashlightOn = isDown;
		}

		void OnJumpAnimationFinished(SyroLio.Core.StateCommand obj)
		{
			OnJumpAnimationFinish.SafeInvoke();
		}
	}
}
