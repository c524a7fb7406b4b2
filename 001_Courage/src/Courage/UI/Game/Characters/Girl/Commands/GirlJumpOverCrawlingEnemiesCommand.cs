/*
 * Makes the girl hop over a crawling enemy when that enemy's danger zone stays inside her jump
 * trigger, as long as the player's finger is not held down. OnStart subscribes to the danger-zone
 * trigger and to finger input. Each enemy that sets off a jump is recorded, so it cannot set off
 * another until it is released to its pool. The hop is a two-stage DOTween on _yOffset, and
 * OnUpdate turns that offset into per-frame position changes. FinishCommandOnJumpFinished either
 * ends the command at once or defers the end until the landing tween completes.
 */
using System;
using System.Collections.Generic;
using Courage.UI.Game.Characters.Enemies.CommonEnemy.States;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.Components;
using Courage.UI.Game.Characters.Enemies.Crawling1Enemy;
using Courage.UI.Game.Characters.Enemies.SmallFishEnemy;
using DG.Tweening;
using SyroLio.Core;
using UnityEngine;

namespace Courage.UI.Game.Characters.Girl.Commands
{
	public class GirlJumpOverCrawlingEnemiesCommand : GirlCommand<object[], object>
	{
		public event Action OnJumpAnimationFinish;

		/// <summary>
		/// Set by FinishCommandOnJumpFinished while a hop is running; the landing tween's
		/// completion checks it to end the command after touchdown.
		/// </summary>
		private bool _finishCommandIfJumpFinished;

		/// <summary>
		/// Peak value of _yOffset in world units; the two lengths are the rise and fall durations
		/// in seconds.
		/// </summary>
		private float _jumpHeight = 0.35f;
		private float _jumpAnimationLength = 0.4f;
		private float _landAnimationLength = 0.45f;

		/// <summary>
		/// The tween writes _yOffset, and _yOffsetPrevApplied holds what OnUpdate has already
		/// added, so each frame moves only by the difference (e.g. offset 0.10 then 0.25 adds
		/// 0.15).
		/// </summary>
		private float _yOffset;
		private float _yOffsetPrevApplied;

		/// <summary>
		/// Stops one enemy from setting off repeated jumps while its trigger keeps reporting stay;
		/// entries leave the list on pool release.
		/// </summary>
		private List<EnemyController> _overJumpedEnemies;

		/// <summary>
		/// Mirrors the finger-down state, and no jump starts while it is true.
		/// </summary>
		private bool _isFlashlightOn;

		protected override void OnStart(object[] args)
		{
			base.OnStart(args);

			_overJumpedEnemies = new List<EnemyController>();

			Controller.DangerZoneForJumpTriggerProxy.OnCollider2DTriggerStay += OnDangerZoneCollider2DTriggerStay;
			Controller.InputController.OnFingerDown += OnIControllerFingerDown;
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			//CLEAN UP SUBSCRIBED ON ENEMY EVENTS
			foreach (EnemyController overJumpedEnemy in _overJumpedEnemies)
			{
				overJumpedEnemy.OnReleaseToPoolEvent -= OnEnemyReleaseToPoolEHandler;
			}

			UnsubscribeFromEvents();
		}

		private void UnsubscribeFromEvents()
		{
			Controller.DangerZoneForJumpTriggerProxy.OnCollider2DTriggerStay -= OnDangerZoneCollider2DTriggerStay;
			Controller.InputController.OnFingerDown -= OnIControllerFingerDown;
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();

			// Only the change since the last frame is applied, so the girl's other movement is not
			// overwritten.
			transform.position += Vector3.up * (_yOffset - _yOffsetPrevApplied);

			// While the hop tween runs, she also drifts along WalkingVector at a fifth of its
			// length per second.
			if (null != View.PositionTweener && View.PositionTweener.IsPlaying())
			{
				transform.position += Controller.WalkingVector * 0.2f * Time.deltaTime;
			}
			
			// The camera mount moves by the opposite vertical delta to the girl's.
			Controller.View.CameraMount.position += Vector3.down * (_yOffset - _yOffsetPrevApplied);

			_yOffsetPrevApplied = _yOffset;
		}

		private void OnDangerZoneCollider2DTriggerStay(Collider2D obj)
		{
			if (obj.gameObject.tag == "CrawlingEnemyDangerZone" && !_isFlashlightOn)
			{
				EnemyController enemyController = obj.gameObject.GetComponent<EnemyControllerProxy>().EnemyController;

				if (_overJumpedEnemies.Contains(enemyController)) return;

				// Only enemies with no state, or ones in the common attack state, are jumped over.
				if (enemyController.StateMachine.State != null && !(enemyController.StateMachine.State is CommonEnemyAttackState)) return;

				Crawling1EnemyController enemyCtrl = enemyController as Crawling1EnemyController;
				if (enemyCtrl != null) enemyCtrl.NotifyJumpedOverByGirl();
				
				SmallFishEnemyController smallFishEnemyCtrl = enemyController as SmallFishEnemyController;
				if (smallFishEnemyCtrl != null) smallFishEnemyCtrl.NotifyJumpedOverByGirl();

				_overJumpedEnemies.Add(enemyController);
				enemyController.OnReleaseToPoolEvent += OnEnemyReleaseToPoolEHandler;

				// The jump animation's completion raises OnJumpAnimationFinish; this runs
				// separately from the position tween below.
				View.PlayJumpAnimation().AsyncToken
				    .AddResponder(new Responder<StateCommand>(OnJumpAnimationFinished));

				PlayJumpByPositionAnimation(_jumpAnimationLength, _landAnimationLength);
			}
		}

		private void OnIControllerFingerDown(bool isDown, Vector3 lastDownPoint)
		{
			_isFlashlightOn = isDown;
		}

		private void PlayJumpByPositionAnimation(float jumpAnimationLength, float landAnimationLength)
		{
			// A new hop kills the running tween, so it starts from whatever _yOffset currently is
			// rather than from zero.
			if (null != View.PositionTweener && View.PositionTweener.IsPlaying())
			{
				View.PositionTweener.Kill();
			}

			// The rise eases out to _jumpHeight and then chains a fall that eases in back to 0;
			// the command ends only if a finish was requested meanwhile.
			View.PositionTweener = DOTween.To(() => { return _yOffset; }, (x) => { _yOffset = x; }, _jumpHeight, jumpAnimationLength).SetEase(Ease.OutQuad).OnComplete(() =>
			{
				View.PositionTweener = DOTween.To(() => { return _yOffset; }, (x) => { _yOffset = x; }, 0.0f, landAnimationLength).SetEase(Ease.InQuad).OnComplete(() =>
				{
					if (_finishCommandIfJumpFinished)
					{
						FinishCommand(true);
					}
				});
			});
		}

		private void OnJumpAnimationFinished(StateCommand obj)
		{
			OnJumpAnimationFinish.SafeInvoke();
		}

		private void OnEnemyReleaseToPoolEHandler(EnemyController obj)
		{
			_overJumpedEnemies.Remove(obj);
		}

		public void FinishCommandOnJumpFinished()
		{
			// With no hop in progress the command ends now; otherwise it stops listening so no new
			// hop starts, and it waits for landing.
			if (null == View.PositionTweener || !View.PositionTweener.IsPlaying())
			{
				FinishCommand(true);
				return;
			}

			UnsubscribeFromEvents();

			_finishCommandIfJumpFinished = true;
		}
	}
}
