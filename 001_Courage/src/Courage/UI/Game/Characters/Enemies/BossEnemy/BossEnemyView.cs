/*
 * Boss view. On awake it gives every renderer under the main container, except those on layer 10,
 * its own copy of the reference material in slot 0. Because they share that one copy,
 * DissolveAmount and SetFade change all of them together. Each Play method maps an animation to a
 * state on AnimationStateMachine.
 */
using BlinksImageSequence;
using Courage.UI.Game.Characters.Enemies.BaseEnemy;
using Courage.UI.Game.Characters.Enemies.BossEnemy.AnimationStates;
using SyroLio.Core;
using SyroLio.UI.Behaviours;
using UnityEngine;

namespace Courage.UI.Game.Characters.Enemies.BossEnemy
{
	public class BossEnemyView : EnemyView
	{
		#region Fields

		[SerializeField] private Material _mainMaterialReference;

		[HideInInspector] public Renderer[] Renderers;

		[HideInInspector] public Material MainMaterial;

		public GameObject GoFlamesEffects;

		[SerializeField] private GameObject _goMainViewContainer;

		public BlinksImageSequenceController BlinksController;

		#endregion

		#region Properties

		public float DissolveAmount
		{
			set
			{
				// The guard lets the setter be called before OnAwake has created the material.
				if (MainMaterial != null)
				{
					MainMaterial.SetFloat("_Level", value);
				}
			}
		}

		#endregion

		#region Class Methods

		protected override void OnAwake()
		{
			base.OnAwake();

			Renderers = _goMainViewContainer.GetComponentsInChildren<Renderer>(true);
			MainMaterial = new Material(_mainMaterialReference);

			foreach (Renderer renderer in Renderers)
			{
				if (renderer.gameObject.layer != 10)
				{
					// sharedMaterials returns a copy of the array, so the edited array must be
					// assigned back.
					Material[] materials = renderer.sharedMaterials;
					materials[0] = MainMaterial;
					renderer.sharedMaterials = materials;
				}
			}
		}

		public virtual void ShowAndHideViewsForCaching()
		{
			GoFlamesEffects.SetActive(true);
			GoFlamesEffects.SetActive(false);
		}

		public void SetFade(float fade)
		{
			// Changes only the alpha channel of the shared material's color.
			MainMaterial.color = ColorUtils.GetColorWith_SetA(MainMaterial.color, fade);
		}

		public virtual void PlayChargingForAttackAnimation()
		{
			BlinksController.Blink();
		}

		public override StateCommand PlayAttackAnimation()
		{
			return AnimationStateMachine.ApplyState<BossEnemyAttackAnimationState>();
		}

		public override StateCommand PlayDeathAnimation()
		{
			return AnimationStateMachine.ApplyState<BossEnemyDeathAnimationState>();
		}

		public StateCommand PlayIdleAnimation()
		{
			// Unlike the other Play methods, this does not restart idle when idle is already the
			// applied state.
			return AnimationStateMachine.ApplyStateIfNotApplied<BossEnemyIdleAnimationState>();
		}

		public virtual StateCommand PlayHappyWhenGirlDiedAnimation()
		{
			return AnimationStateMachine.ApplyState<BossEnemyHappyWhenGirlDiedAnimationState>();
		}

		#endregion
	}
}
