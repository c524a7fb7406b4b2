/*
 * Drives the boss enemy. It builds one weak point per configured container, splits the model's
 * health evenly across them, and reports health as the average of their fill ratios. Each frame it
 * places itself at FollowGirlPosition plus FollowGirlPositionDeltaX, a point that
 * BossFollowGirlCommand moves. Its Apply methods switch the state machine among the attack, dead,
 * approach, relax and happy states, and the public actions let other code react to attack and
 * relax phases. ManualAwake must run before Init, because Init walks the list that ManualAwake
 * fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Courage.Domain.Game;
using Courage.UI.Game.Characters.Enemies.BossEnemy.Commands;
using Courage.UI.Game.Characters.Enemies.BossEnemy.States;
using Courage.UI.Game.Characters.Enemies.CommonEnemy.States;
using Courage.UI.Game.Characters.Enemies.WeakPoint;
using Courage.UI.Game.Characters.Girl;
using Courage.UI.Game.Factories;
using SyroLio.Core;
using SyroLio.UI.Behaviours;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy
{
	public class BossEnemyController : BaseEnemy.EnemyController
	{
		#region Fields

		public Action<BossEnemyController> OnWalkedAwayForRelax;

		public Action<BossEnemyController> OnStartWalkingAwayForRelax;

		public Action<BossEnemyController> OnAttackCharging_Event;

		public Action<BossEnemyController> OnAttackInitiated_Event;

		public Action<BossEnemyController> OnAttackStateApplied_Event;

		// Private
		[SerializeField] private List<GameObject> GoWeakPointsContainers;

		// Public
		[HideInInspector] public List<WeakPointController> WeakPoints;

		[HideInInspector] public Vector3 FollowGirlPosition;

		[HideInInspector] public float FollowGirlPositionDeltaX;

		[HideInInspector] public BossFollowGirlCommand BossFollowGirlCommand;

		#endregion

		#region Properties

		public new BossEnemyView View => (BossEnemyView) base.View;

		public virtual float XDistanceToHoldFromGirlWhileFollowing => 1.1f;

		/// <summary>
		/// Averages each weak point's health ratio rather than dividing total health by total max;
		/// e.g. 50/100 and 100/100 give 0.75.
		/// </summary>
		public float PercentagedHealth
		{
			get
			{
				float fullHealth = 0;
				foreach (WeakPointController weakPoint in WeakPoints)
				{
					fullHealth += weakPoint.Health / weakPoint.MaxHealth;
				}

				fullHealth /= WeakPoints.Count;

				return fullHealth;
			}
		}

		#endregion

		#region Class Methods

		protected override void OnAwake()
		{
			base.OnAwake();
		}

		/// <summary>
		/// Creates one weak point per container through CharactersFactory, parents it to that
		/// container without keeping its world position, then moves it onto the container's
		/// position.
		/// </summary>
		public virtual void ManualAwake()
		{
			WeakPoints = new List<WeakPointController>();
			foreach (GameObject goWeakPointPoint in GoWeakPointsContainers)
			{
				WeakPointController weakPointController = CharactersFactory.Instance.CreateWakePoint();
				weakPointController.transform.SetParent(goWeakPointPoint.transform, false);
				weakPointController.transform.localScale.Scale(goWeakPointPoint.transform.localScale);
				weakPointController.transform.position = goWeakPointPoint.transform.position;
				WeakPoints.Add(weakPointController);
			}
		}

		public override void Init(EnemyModel model)
		{
			base.Init(model);

			foreach (WeakPointController weakPoint in WeakPoints)
			{
				// Splits health evenly; e.g. a MaxHealth of 300 across 3 weak points gives each
				// one 100.
				weakPoint.Init(model.MaxHealth / WeakPoints.Count);
			}
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();

			// Keeps the current z, while x and y follow FollowGirlPosition, with x offset by
			// FollowGirlPositionDeltaX.
			transform.position = new Vector3(FollowGirlPosition.x + FollowGirlPositionDeltaX, FollowGirlPosition.y, transform.position.z);
		}

		public override StateCommand ApplyAttackState(object commandParams = null)
		{
			return StateMachine.ApplyState<BossEnemyAttackState>(commandParams);
		}

		public override StateCommand ApplyDeadState(object commandParams = null)
		{
			return StateMachine.ApplyState<BossEnemyDeadState>(commandParams);
		}

		public StateCommand ApplyGettingCloserToGirlState(GirlController girl)
		{
			// Seeds the follow point from the current position, so the per-frame placement in
			// OnUpdate does not jump when the new state starts.
			FollowGirlPosition = transform.position;
			return StateMachine.ApplyState<BossEnemyGettingCloserToGirlState>(
				new BossEnemyGettingCloserToGirlState.ParamsClass(girl));
		}

		public StateCommand ApplyGoOutAndRelaxStateState(GirlController girl)
		{
			return StateMachine.ApplyState<BossEnemyGoOutAndRelaxState>(
				new BossEnemyGoOutAndRelaxState.ParamsClass(girl));
		}

		public StateCommand ApplyHappyWhenGirlDiedState(GirlController girl)
		{
			FollowGirlPosition = transform.position;
			return StateMachine.ApplyState<BossEnemyHappyWhenGirlDiedState>(
				new BossEnemyHappyWhenGirlDiedState.ParamsClass(girl));
		}


		public StateCommand ExecuteFollowGirlCommand(BossFollowGirlCommand.ParamsClass commandParams)
		{
			// Reuses a command that is still running, so a second call during that time ignores
			// the new parameters and returns the existing command.
			if (BossFollowGirlCommand == null || !BossFollowGirlCommand.IsRunning)
			{
				BossFollowGirlCommand =
					MonoCommand.ExecuteOn<BossFollowGirlCommand>(gameObject, commandParams);
			}

			return BossFollowGirlCommand;
		}

		public virtual BossAttackGirlCommand ExecuteAttackGirlCommand(GirlController girl)
		{
			return StateMachine.Execute<BossAttackGirlCommand>(
				new BossAttackGirlCommand.ParamsClass(girl));
		}

		#endregion
	}
}
