/*
 * Places Snowflakes sprites halfway between the Handrails and Wallpapers depth layers, a different
 * layer pair from the first snowflakes generator. Each sprite follows the girl's camera mount on Y
 * and is parallaxed on X. OnAwake and OnReleaseResources add and remove the generator at the same
 * 0.50 depth the sprites use. DestroyObj terminates the follow command and unregisters the sprite.
 */
using Courage.UI.Game.Factories;
using SyroLio.Core;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations.Boss
{
	using Courage.Enums.Game.WorldDecorations;
	using Courage.UI.Components;
	using Courage.UI.IndependentCommands;
	using UnityEngine;

	public class GenerateHospitalSnowflakes2Command : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateHospitalSnowflakes2Command() : base()
		{
		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// Must stay equal to the 0.50 in InstantiateNewObj so generator and sprites share a
			// parallax depth.
			View.ParallaxController.AddGenerateObjectsCommandForXParallaxing(this, GetDepth(0.50f));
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

			obj.transform.SetPosZ(GetDepth(0.50f));

			// With trackX false, the sprite's X is left to the parallax controller and only Y
			// follows the camera mount.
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

			// ExecuteOn placed this command on the sprite, so GetComponent retrieves it for
			// termination.
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate();

			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}

		protected override float NextObjXOffset => 0.0f;
		protected override bool SpawnYPosByPercentagedDistance => false;
		/// <summary>
		/// Same 1.40 spawn height as the first snowflakes generator; only the depth differs.
		/// </summary>
		protected override float TopPointOfSpawningRange => 1.40f;
		protected override float BotPointOfSpawningRange => 1.40f;
		protected override Vector3 GenerationMovingVector => Vector3.right;


		/// <summary>
		/// The ends are the Handrails and Wallpapers layers; with z=8
		/// and z=12, 0.50 gives 10.
		/// </summary>
		private float GetDepth(float percentage)
		{
			var handrailsZ = View.Depths2DContainer.Handrails.position;
			var wallpapersZ = View.Depths2DContainer.Wallpapers.position;

			return Mathf.Lerp(handrailsZ.z, wallpapersZ.z, percentage);
		}
	}
}
