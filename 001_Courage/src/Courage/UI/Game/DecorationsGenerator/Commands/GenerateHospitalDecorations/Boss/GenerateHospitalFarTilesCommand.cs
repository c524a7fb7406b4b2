/*
 * Spawns FarTiles decoration sprites halfway between the GrannyKusokA and GrannyKusokB depth
 * layers, in a row generated rightward. OnAwake registers the generator for X parallaxing at that
 * depth, and OnReleaseResources unregisters it. Each tile gets a slow leftward move (0.05), a
 * Y-only follow of the girl's camera mount and X parallaxing. DestroyObj terminates both commands
 * and unregisters the tile.
 */
using Courage.UI.Game.Factories;
using SyroLio.Core;

namespace Courage.UI.Game.DecorationsGenerator.Commands.GenerateHospitalDecorations.Boss
{
	using Courage.Enums.Game.WorldDecorations;
	using Courage.UI.Components;
	using Courage.UI.IndependentCommands;
	using UnityEngine;

	public class GenerateHospitalFarTilesCommand : GameGenerateDecorativeCSpriteObjectsCommand
	{
		public GenerateHospitalFarTilesCommand() : base()
		{
		}

		protected override void OnAwake(object[] args)
		{
			base.OnAwake(args);

			// Uses the same 0.50 as the z given to each tile, so the generator and its tiles share
			// one parallax depth.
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
			obj = WorldAttributesFactory.Instance.CreateDecoration(EWorldAttributeType.FarTiles);

			obj.transform.SetPosZ(GetDepth(0.50f));

			// Last argument 0.05 is the smallest of the tile generators' move values.
			MonoCommand.ExecuteOn<MoveTargetByVectorCommand>(obj.gameObject, new[] {
				new MoveTargetByVectorCommand.ParamsClass(obj.gameObject, Vector3.left, false, 0.05f)}
			);

			MonoCommand.ExecuteOn<ChangeTargetPositionRelativelyToReferenceCommand>(obj.gameObject, new[] {
				new ChangeTargetPositionRelativelyToReferenceCommand.ParamsClass(
					obj.gameObject,
					Controller.Girl.View.CameraMount.gameObject,
					trackX: false,
					trackY: true)}
			);

			// Only X goes through the parallax controller, since the follow command above tracks Y
			// alone.
			View.ParallaxController.AddObjForXParallaxing(obj.transform);

			return obj;
		}

		protected override void DestroyObj(CSprite obj)
		{
			base.DestroyObj(obj);

			obj.GetComponent<MoveTargetByVectorCommand>().Terminate();
			obj.GetComponent<ChangeTargetPositionRelativelyToReferenceCommand>().Terminate();

			View.ParallaxController.RemoveObjFromXParallaxing(obj.transform);
		}

		/// <summary>
		/// Offset ranges from 0.8 to 2.0. Top and bottom are both 0.48, so the spawn range has no
		/// height.
		/// </summary>
		protected override float NextObjXOffset => Random.Range(0.8f, 2.0f);
		protected override bool SpawnYPosByPercentagedDistance => false;
		protected override float TopPointOfSpawningRange => 0.48f;
		protected override float BotPointOfSpawningRange => 0.48f;
		protected override bool AllowToOverlayRectAreasByX => true;
		protected override Vector3 GenerationMovingVector => Vector3.right;


		private float GetDepth(float percentage)
		{
			var grannyKusokAZ = View.Depths2DContainer.GrannyKusokA.position;
			var grannyKusokBZ = View.Depths2DContainer.GrannyKusokB.position;

			// Unlike the big tiles, the ends are GrannyKusokA and GrannyKusokB. With z=12 and
			// z=20, 0.50 gives 16.
			return Mathf.Lerp(grannyKusokAZ.z, grannyKusokBZ.z, percentage);
		}
	}
}
