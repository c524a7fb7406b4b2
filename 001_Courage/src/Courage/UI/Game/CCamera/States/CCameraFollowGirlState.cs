/*
 * Camera state that keeps the girl's camera mount at a fixed spot on screen while the camera
 * follows her. Every LateUpdate it eases the orthographic size toward the controller's
 * TargetOrtoSize, and the current mount offsets toward their targets, using SmoothDamp. It then
 * places the camera so the mount sits at those offsets, adds the _deltaX/_deltaY offsets and tilts
 * the camera toward the mount's rotation. The controller's standard and boss-view events swap in
 * preset targets and smoothing times. The state subscribes to them in OnAwake and unsubscribes in
 * OnReleaseResources.
 */
using UnityEngine;
using System;
using DG.Tweening;
using SyroLio.UI.Commands;
using SyroLio.UI;
using SyroLio.Core;
using Courage.UI.Game.Characters.Girl;

namespace Courage.UI.Game.CCamera.States
{
	public class CCameraFollowGirlState : CCameraStateCommand<CCameraFollowGirlState.ParamsClass, object>
	{
		/// <summary>
		/// The offset presets are fractions of the orthographic size, and the smooth times are
		/// SmoothDamp's approximate seconds to reach a target.
		/// </summary>
		public const float kStandartTargetOrtoSize = 1f;
		public const float kStandartTargetMountXFromLeftOffset = -0.25f;
		public const float kStandartTargetMountYFromCenterToBotOffset = 0.2f;
		public const float kStandartSmoothDampSmoothTime = 5f;

		public const float kBossViewTargetOrtoSize = 1.6f;
		public const float kBossViewTargetMountXFromLeftOffset = -0.18f;
		public const float kBossViewTargetMountYFromCenterToBotOffset = 0.35f;
		public const float kBossSmoothDampSmoothTime = 3f;

		public class ParamsClass
		{
			public GirlController Girl;
			public float TargetMountXFromLeftOffset;
			public float TargetMountYFromCenterToBotOffset;
			public float SmoothDampSmoothTime;

			public ParamsClass(GirlController girl, float targetMountXFromLeftOffset, float targetMountYFromCenterToBotOffset, float smoothDampSmoothTime)
			{
				Girl = girl;
				TargetMountXFromLeftOffset = targetMountXFromLeftOffset;
				TargetMountYFromCenterToBotOffset = targetMountYFromCenterToBotOffset;
				SmoothDampSmoothTime = smoothDampSmoothTime;
			}
		}

		public GirlController Girl;

		//лежит на голове Girl
		public Transform TargetMount;

		//устанавливают позицию TargetMount относительно левого края камеры
		private float _mountXFromLeftOffset;
		//устанавливают позицию TargetMount относительно нижнего края камеры
		private float _mountYFromCenterToBotOffset;
		public float TargetMountXFromLeftOffset;
		public float TargetMountYFromCenterToBotOffset;

		//дельта для анимации камеры
		private float _deltaX;
		private float _deltaY;

		//smooth damp для того что бы камера плавно меняла ортосайс и тачку с головой
		private float _smoothDampOrtoSizeCurrVel;
		private float _smoothDampTargetMountXFromLeftOffsetCurrVel;
		private float _smoothDampTargetMountYFromCenterToBotOffsetCurrVel;
		private float _smoothDampSmoothTime;


		/// <summary>
		/// Current and target offsets start out equal, so the framing does not ease on entry; only
		/// the orthographic size may still ease.
		/// </summary>
		protected override void OnAwake (object[] args)
		{
			base.OnAwake (args);
			
			Girl = Params.Girl;
			TargetMount = Girl.View.CameraMount;

			TargetMountXFromLeftOffset = Params.TargetMountXFromLeftOffset;
			TargetMountYFromCenterToBotOffset = Params.TargetMountYFromCenterToBotOffset;

			_smoothDampSmoothTime = Params.SmoothDampSmoothTime;

			_mountXFromLeftOffset = TargetMountXFromLeftOffset;
			_mountYFromCenterToBotOffset = TargetMountYFromCenterToBotOffset;

			Controller.OnApplyStandartSettingsEvent += OnApplyStandartSettingsEventHandler;
			Controller.OnApplyBossViewSettingsEvent += OnApplyBossViewSettingsEventHandler;
		}
		protected override void OnReleaseResources ()
		{
			base.OnReleaseResources ();

			Controller.OnApplyStandartSettingsEvent -= OnApplyStandartSettingsEventHandler;
			Controller.OnApplyBossViewSettingsEvent -= OnApplyBossViewSettingsEventHandler;
		}
		/// <summary>
		/// Size and offsets are eased first, so the placement uses this frame's values. Camera x is
		/// mount x + (aspect + offsetX) * size; since the left edge is the center minus aspect *
		/// size, the mount sits offsetX * size from that edge. Example: aspect 1.5, offset -0.25
		/// and size 1 put the center at mount + 1.25 and the mount 0.25 inside the left edge. The z
		/// tilt lerps toward 8% of the signed angle to the mount's z, with factor 0.03 * deltaTime
		/// * 60, about 0.03 per frame at 60 fps.
		/// </summary>
		protected override void OnLateUpdate ()
		{
			base.OnLateUpdate ();

			if (TargetMount == null)
				return;

			//tweens
			Controller.Camera.orthographicSize = Mathf.SmoothDamp (Controller.Camera.orthographicSize, Controller.TargetOrtoSize, ref _smoothDampOrtoSizeCurrVel, _smoothDampSmoothTime);

			_mountXFromLeftOffset = Mathf.SmoothDamp(_mountXFromLeftOffset, TargetMountXFromLeftOffset, ref _smoothDampTargetMountXFromLeftOffsetCurrVel, _smoothDampSmoothTime);
			_mountYFromCenterToBotOffset = Mathf.SmoothDamp(_mountYFromCenterToBotOffset, TargetMountYFromCenterToBotOffset, ref _smoothDampTargetMountYFromCenterToBotOffsetCurrVel, _smoothDampSmoothTime);

			//главное действие
			//Mount головы переводим в russ координат
			Controller.CameraTargetNullPosition = new Vector2(TargetMount.position.x + (Controller.Camera.aspect + _mountXFromLeftOffset) * Controller.Camera.orthographicSize,
				                                              TargetMount.position.y + _mountYFromCenterToBotOffset * Controller.Camera.orthographicSize);

			//позиция camera
			transform.position = new Vector3(Controller.CameraTargetNullPosition.x + _deltaX,
				Controller.CameraTargetNullPosition.y + _deltaY,
				transform.position.z);

			//смотрит под углом
			transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 
				Mathf.LerpAngle(transform.rotation.eulerAngles.z, Mathf.DeltaAngle(transform.rotation.eulerAngles.z, TargetMount.rotation.eulerAngles.z) * 0.08f, 0.03f * Time.deltaTime * 60));
		}


		#region animate camera effect
		/// <summary>
		/// Tweens _deltaY to a random 0.02–0.06 with the given sign over 1.5–2.7 seconds, then
		/// calls itself with the opposite sign, so the offset swings back and forth with no end
		/// condition; AnimateDeltaX works the same way on X.
		/// </summary>
		private void AnimateDeltaY(int sign)
		{
			DOTween.To(() => _deltaY, x => _deltaY = x, sign * UnityEngine.Random.Range(0.02f, 0.06f), UnityEngine.Random.Range(1.5f, 2.7f))
				.SetEase(Ease.InOutQuad)
				.OnComplete(()=>
					{
						AnimateDeltaY(-sign);
					});
		}
		private void AnimateDeltaX(int sign)
		{
			DOTween.To(() => _deltaX, x => _deltaX = x, sign * UnityEngine.Random.Range(0.01f, 0.03f), UnityEngine.Random.Range(2f, 3.7f))
				.SetEase(Ease.InOutQuad)
				.OnComplete(()=>
					{
						AnimateDeltaX(-sign);
					});
		}
		#endregion

		private void OnApplyStandartSettingsEventHandler()
		{
			ApplyStandartSettings ();
		}

		private void OnApplyBossViewSettingsEventHandler()
		{
			ApplyBossViewSettings ();
		}

		/// <summary>
		/// Only sets targets; OnLateUpdate eases toward them over the following frames.
		/// </summary>
		private void ApplyStandartSettings()
		{
			Controller.TargetOrtoSize = kStandartTargetOrtoSize;

			TargetMountXFromLeftOffset = kStandartTargetMountXFromLeftOffset;
			TargetMountYFromCenterToBotOffset = kStandartTargetMountYFromCenterToBotOffset;

			_smoothDampSmoothTime = kStandartSmoothDampSmoothTime;
		}
		private void ApplyBossViewSettings()
		{
			Controller.TargetOrtoSize = kBossViewTargetOrtoSize;

			TargetMountXFromLeftOffset = kBossViewTargetMountXFromLeftOffset;
			TargetMountYFromCenterToBotOffset = kBossViewTargetMountYFromCenterToBotOffset;

			_smoothDampSmoothTime = kBossSmoothDampSmoothTime;
		}

		/// <summary>
		/// Inverts the placement formula using the camera's actual position. With both deltas at
		/// zero it returns the mount's position; otherwise the result is off by _deltaX and
		/// _deltaY.
		/// </summary>
		public Vector2 GetTargetMountPosByOffsets()
		{
			Vector3 camPos = Controller.Camera.transform.position;
			return new Vector2(camPos.x - (Controller.Camera.aspect + _mountXFromLeftOffset) * Controller.Camera.orthographicSize,
				camPos.y - _mountYFromCenterToBotOffset * Controller.Camera.orthographicSize);
		}
	}
}
