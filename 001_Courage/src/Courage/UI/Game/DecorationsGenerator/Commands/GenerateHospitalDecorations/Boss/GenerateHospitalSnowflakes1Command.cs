/*
 * Places Snowflakes sprites 31% of the way between the two drop-counter edge layers, with no
 * offset to the next one. Each sprite follows the girl's camera mount on Y and parallaxes on X,
 * with no move command. The generator is registered for X parallaxing in OnAwake and removed in
 * OnReleaseResources. DestroyObj terminates the follow command and unregisters the sprite.
 */
using Courage.UI.Game.Factories;
using SyroLio.Core;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations.Boss
{
	using Courage.Enums.Game.WorldDecorations;
	using Courage.UI.Components;
	using Courage.UI.IndependentCommands;
	using UnityEngine;

	public class GenerateHospitalSnowflakes1Command : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateHospitalSnowflakes1Command() : base()
		{
		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// Keep this 0.31 equal to the value in InstantiateNewObj, so the generator and its
			// sprites parallax together.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.31f));
		}

		protected override void OnReleaseResources()
		{
			base.OnReleaseResources();

			View.ParallaxController.RemoveGenerateObjectsCommandForXParallaxing(this);
		}

		protected override CSprite InstantiateNewObj()
		{
			CSprite obj = null;
			obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.Snowflakes);

			obj.transform.SetPosZ(GetDepth(0.31f));

			// No move command is attached, so X motion comes only from the parallax controller.
			MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(obj.gameObject, new[] {
				new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(
					obj.gameObject,
					Controller.Girl.View.CameraMount.gameObject,
					trackX: false,
					trackY: true)}
			);

			View.ParallaxController.AddObjForXParallaxing(obj.transform);

			return obj;
		}

		protected override void DestroyObj(CSprite obj)
		{
			base.DestroyObj(obj);

			// The only command attached to the sprite, so the only one to terminate.
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate();

			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}

		protected override float NextObjXOffset => 0.0f;
		protected override bool SpawnYPosByPercentagedDistance => false;
		/// <summary>
		/// Both bounds are 1.40, so the spawn range has no height; the second snowflakes generator
		/// uses the same value.
		/// </summary>
		protected override float TopPointOfSpawningRange => 1.40f;
		protected override float BotPointOfSpawningRange => 1.40f;
		protected override Vector3 GenerationMovingVector => Vector3.right;


		/// <summary>
		/// The ends are the two drop-counter edge layers; with z=5 and
		/// z=15, 0.31 gives 8.1.
		/// </summary>
		private float GetDepth(float percentage)
		{
			var nearestEdgeZ = View.Depths2DContainer.HospitalNearestDropCountersEdge.position;
			var farestEdgeZ = View.Depths2DContainer.HospitalFarestDropCountersEdge.position;

			return Mathf.Lerp(nearestEdgeZ.z, farestEdgeZ.z, percentage);
		}
	}
}
