/*
 * Visual side of the girl. It holds the camera mount, flashlight hand, head and light pivot
 * transforms, plus the tweener that commands use for the jump offset. It owns an animation state
 * machine that the Play* methods drive, and LateUpdate keeps the left leg parts layered in depth.
 */
using DG.Tweening;
using SyroLio.UI;
using SyroLio.Core;
using Courage.Domain.Game;
using Courage.UI.Game.Characters.Girl.AnimationStates;
using UnityEngine;

namespace Courage.UI.Game.Characters.Girl
{
	public class GirlView : MGComponentWithModel<GirlModel>, IStateMachineContainer
	{
		public Transform CameraMount;
		
		public Animation FbxAnimation;

		public Transform HandWithFlashlight;
		public Transform Head;

		/// <summary>
		/// Shared slot that the jump command fills, checks and kills.
		/// </summary>
		[HideInInspector]
		public Tweener PositionTweener;

		public Transform LightShortPivot;
		public Transform LightLongPivot;

		[SerializeField]
		private Transform _leftHaunch, _leftShin, _leftBoot;

		public StateMachine AnimationStateMachine { get; private set; }

		/// <summary>
		/// Repeating sound tweens, killed by GirlDeadState if present.
		/// </summary>
		public Tween PlayLeaveMeAloneSoundRepeatedlyDCallTween;
		public Tween PlayMomSoundRepeatedlyDCallTween;

		protected override void OnAwake()
		{
			base.OnAwake();
			
			AnimationStateMachine = new StateMachine(this);
		}

		public void Next(StateCommand previousState)
		{

		}

		public GameObject GameObject
		{
			get { return this.gameObject; }
		}

		protected override void OnModelChanged(GirlModel model)
		{
			
		}

		private void LateUpdate()
		{
			// Shin and boot sit just below the haunch's z, and the boot sits below the shin, so
			// the three keep a fixed depth order.
			_leftShin.SetPosZ(_leftHaunch.position.z - 0.00001f);
			_leftBoot.SetPosZ(_leftHaunch.position.z - 0.00002f);
		}

		#region Animation calls

		/// <summary>
		/// The Play* methods call ApplyState directly, unlike the controller's
		/// ApplyStateIfNotApplied.
		/// </summary>
		public StateCommand PlayWalkAnimation()
		{
			return AnimationStateMachine.ApplyState<GirlWalkAnimationState>();
		}

	    public StateCommand PlayJumpAnimation()
	    {
		    return AnimationStateMachine.ApplyState<GirlJumpAnimationState>();
	    }

	    public StateCommand PlayGetHitAnimation()
	    {
		    return AnimationStateMachine.ApplyState<GirlGetHitAnimationState>();
	    }

	    public StateCommand PlayDeathAnimation()
	    {
		    return AnimationStateMachine.ApplyState<GirlDeathAnimationState>();
	    }

		#endregion
	}
}
